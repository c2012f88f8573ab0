namespace RenlaTo.Core.ChromeNativeClient
{
    public class NativeResponse
    {
        /// <summary>
        /// "success" or "failure"; on a failure Result holds the extension's message.
        /// </summary>
        public string Status { get; set; }
        public string Result { get; set; }
    }
}
