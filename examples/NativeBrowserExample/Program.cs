using RenlaTo.Commands.UIAutomation.Library.NativeBrowser;
using RenlaTo.Core.Engine;
using RenlaTo.Core.Model.ApplicationModel;
using RenlaTo.Core.Model.AutomationModel;
using System;
using System.Data;
using System.IO;
using System.Threading.Tasks;
using static RenlaTo.Commands.UIAutomation.Library.Desktop.DesktopExecutionHelper;

namespace NativeBrowserExample
{
    /// <summary>
    /// Starts chromium on the page beside this program, runs a few native browser actions on it
    /// and prints what they return.
    /// </summary>
    public class Program
    {
        public static async Task Main()
        {
            var engine = new AutomationEngineInstance();
            // One deadline, 30 seconds from now, covers the launch, the activation and every
            // action below, so a slow step leaves less time for the later ones.
            var timeToEnd = DateTime.Now.AddSeconds(30);
            // AbsoluteUri turns the local path of page.html beside the executable into a file URI
            // the browser can open.
            var page = new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "page.html")).AbsoluteUri;

            NativeBrowserExecutionHelper.CreateBrowserApplication("chromium", page, timeToEnd, engine, "");
            var browser = NativeBrowserExecutionHelper.GetActivatedBrowserProcess("chromium", timeToEnd, engine, "Normal");
            // Actions find the browser by the name "vBrowser", so it must be stored under that
            // name before the first action runs.
            engine.Variables["vBrowser"] = new OBAppInstance { Value = browser };

            try
            {
                var customer = new AutomationSelector { XPath = "//input[@id='customer']" };
                var orders = new AutomationSelector { XPath = "//table[@id='orders']" };

                await NativeBrowserFunctions.PerformBrowserAction(engine, "vBrowser", customer, 10, timeToEnd, "Yes", DesktopAction.SetText,
                    new object[] { "Ada Lovelace", "Simulated Input", "No", "Yes", "No" });
                Console.WriteLine("SetText, then GetElementProperty value: " + await NativeBrowserFunctions.PerformBrowserAction(engine, "vBrowser",
                    customer, 10, timeToEnd, "No", DesktopAction.GetElementProperty, new object[] { "value" }));
                Console.WriteLine("GetText of the table: " + await NativeBrowserFunctions.PerformBrowserAction(engine, "vBrowser",
                    orders, 10, timeToEnd, "No", DesktopAction.GetText));

                // The loop below reads columns 0 and 1, so the table on the page needs at least
                // two columns.
                var table = (DataTable)await NativeBrowserFunctions.PerformBrowserAction(engine, "vBrowser", orders, 10, timeToEnd, "No", DesktopAction.GetTable);
                Console.WriteLine("GetTable:");
                foreach (DataRow row in table.Rows)
                    Console.WriteLine($"  {table.Columns[0].ColumnName} {row[0]}, {table.Columns[1].ColumnName} {row[1]}");
            }
            finally
            {
                // In finally, so the browser process ends even when an action throws.
                browser.Kill();
            }
        }
    }
}
