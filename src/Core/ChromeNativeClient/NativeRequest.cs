using RenlaTo.Core.Interfaces;
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace RenlaTo.Core.ChromeNativeClient
{
    /// <summary>
    /// Sends requests to the browser's automation extension through its native messaging host,
    /// which listens on a loopback port: one JSON request and one JSON answer per connection.
    /// </summary>
    public class NativeRequest
    {
        public enum RequestMethod
        {
            IsVisible,
            GetElementSize,
            ClearInnerTextCode,
            SimulateClick,
            LeftClick,
            NavigateToPageDownloadShelf,
            GetElementText,
            GetCurrentToggleState,
            GetDropdownOptions,
            GetElementAttribute,
            DesktopGetTable,
            GetInnerText,
            SimulateHover,
            ScrollToWebElement,
            ApplyToggleState,
            SetDropdownOption,
            SetInnerTextCode
        }

        private const string _hostAddress = "127.0.0.1";
        private const int _hostPort = 48217;
        private const string _elementNotFound = "Element not found!";

        /// <summary>
        /// A missing element, or a host that does not answer yet, is asked again until timeout
        /// seconds have passed; any other failure throws at once with the extension's message.
        /// </summary>
        public static void ProcessRequest(RequestMethod method, WebElement element, int timeout, IAutomationEngineInstance engine, Process browserProcess, out NativeResponse response)
        {
            var serializer = new JavaScriptSerializer();
            var request = serializer.Serialize(new { Method = method.ToString(), element.XPath, element.Value, element.SelectionRules });
            var deadline = DateTime.Now.AddSeconds(timeout);

            while (true)
            {
                Exception noAnswer = null;
                response = null;
                try
                {
                    var answer = Send(request, deadline);
                    if (answer.Length > 0)
                        response = serializer.Deserialize<NativeResponse>(answer);
                }
                catch (Exception ex) when (ex is SocketException || ex is IOException)
                {
                    noAnswer = ex;
                }

                if (response?.Status == "success")
                    return;
                if (response != null && response.Result != _elementNotFound)
                    throw new Exception(response.Result);
                if (DateTime.Now >= deadline)
                    throw new Exception(response?.Result ?? "The browser's automation extension did not answer within the allowed time.", noAnswer);

                Thread.Sleep(500);
            }
        }

        private static string Send(string request, DateTime deadline)
        {
            using (var client = new TcpClient())
            {
                client.ReceiveTimeout = (int)Math.Max(1000, (deadline - DateTime.Now).TotalMilliseconds);
                client.Connect(_hostAddress, _hostPort);

                var stream = client.GetStream();
                var bytes = Encoding.UTF8.GetBytes(request);
                stream.Write(bytes, 0, bytes.Length);
                // Closing the sending side tells the host that the request is complete.
                client.Client.Shutdown(SocketShutdown.Send);

                return new StreamReader(stream, Encoding.UTF8).ReadToEnd();
            }
        }
    }
}
