/*
 * Performs one UI action on an element inside a browser window. It sends requests to the page
 * through the native messaging client, and in the manual modes it moves the real mouse and
 * keyboard. PerformBrowserAction is the only public method: it stores the engine, timeout and
 * browser process in static fields, resolves the element, optionally polls until the element is
 * visible, then dispatches to one private helper. The helpers read those static fields rather than
 * taking them as parameters, so they depend on PerformBrowserAction having set them for the
 * current call. Replies arrive as strings in NativeResponse.Result, which the helpers split, parse
 * or load as HTML.
 */
using HtmlAgilityPack;
using RenlaTo.Commands.UIAutomation.Library.Desktop;
using RenlaTo.Core.ChromeNativeClient;
using RenlaTo.Core.Enums;
using RenlaTo.Core.Model.ApplicationModel;
using RenlaTo.Core.Model.AutomationModel;
using RenlaTo.Core.User32;
using RenlaTo.Core.Utilities.CommonUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Security;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace RenlaTo.Commands.UIAutomation.Library.NativeBrowser
{
    public class NativeBrowserFunctions
    {
        /// <summary>
        /// Per-call context written at the top of PerformBrowserAction and read by every helper;
        /// the timeout is passed to each native request and, in the new-window click path, is used
        /// as a number of seconds.
        /// </summary>
        private static Core.Interfaces.IAutomationEngineInstance _engine;
        private static int _timeout;
        private static Process _browserProcess;

        /// <summary>
        /// The layout of inputs depends on the action, and each case casts its entries by position.
        /// A missing entry or a wrong type throws, and a null inputs throws for any action that
        /// indexes it. Actions that produce no value, and any action not listed in the switch,
        /// return null.
        /// </summary>
        public static async Task<object> PerformBrowserAction(Core.Interfaces.IAutomationEngineInstance engine, string instanceName, AutomationSelector selector, int timeout, DateTime timeToEnd,
            string waitForVisisble, DesktopExecutionHelper.DesktopAction action, object[] inputs = null)
        {

            _engine = engine;
            _timeout = timeout;
            // instanceName is evaluated as an expression by the engine and must yield an
            // OBAppInstance whose Value is the browser Process; anything else fails the casts with
            // InvalidCastException.
            _browserProcess = (Process)((OBAppInstance)await RenlaTo.Core.Utilities.CommonUtilities.VariableMethods.EvaluateCode(instanceName, engine))
                .Value;

            // Blocks until the selector resolves or timeToEnd passes; the result must be a
            // WebElement because every request below takes one.
            var element = (WebElement)DesktopExecutionHelper.WaitForAutomationElement(engine, selector, timeToEnd);

            // Only the exact string "Yes" turns on the visibility wait; any other value goes
            // straight to the action.
            if (waitForVisisble == "Yes")
            {
                // Polls every 500 ms; a reply that is not a boolean, or is false, keeps the loop
                // going until the deadline.
                while (timeToEnd >= DateTime.Now)
                {
                    NativeRequest.ProcessRequest(NativeRequest.RequestMethod.IsVisible, element, _timeout, _engine, _browserProcess, out NativeResponse response);

                    if (bool.TryParse(response.Result, out bool isVisible))
                    {
                        if (isVisible)
                        {
                            break;
                        }                            
                    }

                    Thread.Sleep(500);
                }

                // This block is reached only when the loop ended on timeout rather than by break.
                // One last check lets an element that became visible right at the deadline still
                // pass instead of throwing.
                if(timeToEnd < DateTime.Now)
                {
                    NativeRequest.ProcessRequest(NativeRequest.RequestMethod.IsVisible, element, _timeout, _engine, _browserProcess, out NativeResponse response);

                    if (!bool.TryParse(response.Result, out bool isVisible) || !isVisible)
                    {
                        throw new Exception("Element was not found and visible within the allowed time.");
                    }                        
                }
            }

            object returnValue = null;

            // For example, ClickElement expects six inputs in this order: click type, x offset, y
            // offset, mouse button, open-link option and download-shelf option.
            switch (action)
            {
                case DesktopExecutionHelper.DesktopAction.CaptureElementRegion:
                    returnValue = BrowserCaptureElementRegion(element);
                    break;
                case DesktopExecutionHelper.DesktopAction.ClearElement:
                    BrowserClearElement(element, (string)inputs[0], (string)inputs[1]);
                    break;
                case DesktopExecutionHelper.DesktopAction.ClickElement:
                    // Returns the Process of a newly opened browser window when the click opened
                    // one, otherwise null.
                    returnValue = BrowserClickElement(element, (string)inputs[0], (int)inputs[1], (int)inputs[2], (string)inputs[3], (string)inputs[4], (string)inputs[5]);
                    break;
                case DesktopExecutionHelper.DesktopAction.ElementExists:
                    returnValue = BrowserElementExists(element);
                    break;
                case DesktopExecutionHelper.DesktopAction.GetCheckBoxElementToggleState:
                    returnValue = BrowserGetCheckBoxElementToggleState(element);
                    break;
                case DesktopExecutionHelper.DesktopAction.GetDropdownOptions:
                    returnValue = BrowserGetDropdownOptions(element, (string)inputs[0]);
                    break;
                case DesktopExecutionHelper.DesktopAction.GetElementProperty:
                    returnValue = BrowserGetElementProperty(element, (string)inputs[0]);
                    break;
                case DesktopExecutionHelper.DesktopAction.GetTableCellValue:
                    returnValue = BrowserGetTableCellValue(element, (int)inputs[0], (int)inputs[1]);
                    break;
                case DesktopExecutionHelper.DesktopAction.GetTable:
                    returnValue = BrowserGetTable(element);
                    break;
                case DesktopExecutionHelper.DesktopAction.GetText:
                    returnValue = BrowserGetText(element);
                    break;
                case DesktopExecutionHelper.DesktopAction.HoverOverElement:
                    BrowserHoverOverElement(element, (int)inputs[0], (int)inputs[1], (int)inputs[2], (string)inputs[3]);
                    break;
                case DesktopExecutionHelper.DesktopAction.ScrollElement:
                    BrowserScrollElement(element);
                    break;
                case DesktopExecutionHelper.DesktopAction.SendKey:
                    // SendKey is the only action awaited here, because its key playback is
                    // asynchronous.
                    await BrowserSendKey(element, engine, (DataTable)inputs[0], (string)inputs[1], (string)inputs[2]);
                    break;
                case DesktopExecutionHelper.DesktopAction.SetCheckBoxElementToggleState:
                    BrowserSetCheckBoxElementToggleState(element, (string)inputs[0]);
                    break;
                case DesktopExecutionHelper.DesktopAction.SetDropdownOption:
                    BrowserSetDropdownOption(element, (string)inputs[0], inputs[1]);
                    break;
                case DesktopExecutionHelper.DesktopAction.SetSecureText:
                    BrowserSetSecureText(element, (SecureString)inputs[0], (string)inputs[1], (string)inputs[2], (string)inputs[3], (string)inputs[4]);
                    break;
                case DesktopExecutionHelper.DesktopAction.SetTableCellValue:
                    BrowserSetTableCellValue(element, (int)inputs[0], (int)inputs[1], inputs[2], (string)inputs[3], (string)inputs[4], (string)inputs[5], (string)inputs[6]);
                    break;
                case DesktopExecutionHelper.DesktopAction.SetText:
                    BrowserSetValue(element, (string)inputs[0], (string)inputs[1], (string)inputs[2], (string)inputs[3], (string)inputs[4]);
                    break;
                case DesktopExecutionHelper.DesktopAction.WaitForClickOnElement:
                    BrowserWaitForClickOnElement(element, engine, timeToEnd, (UserInteractionHelper)inputs[0]);
                    break;
                case DesktopExecutionHelper.DesktopAction.WaitForElementToExist:
                    BrowserWaitForElementToExist(element);
                    break;
                case DesktopExecutionHelper.DesktopAction.WaitForKeyPressOnElement:
                    BrowserWaitForKeyPressOnElement(element, engine, timeToEnd, (UserInteractionHelper)inputs[0]);
                    break;
            }

            return returnValue;
        }

        #region Element Actions
        /// <summary>
        /// The size reply is a list of fields joined by "@@$@@". They are adjusted to the browser
        /// window and formatted as "[X,Y,Width,Height]", so a rectangle at 100,200 that is 50 by 20
        /// returns "[100,200,50,20]".
        /// </summary>
        private static string BrowserCaptureElementRegion(WebElement webElement)
        {
            NativeRequest.ProcessRequest(NativeRequest.RequestMethod.GetElementSize, webElement, _timeout, _engine, _browserProcess, out NativeResponse response);

            var elementScale = response.Result.Split(new string[] { "@@$@@" }, StringSplitOptions.None);
            var adjustedScale = DPIAdjustmentHelper.GetBrowserAdjustedRectangle(_browserProcess, elementScale);
            return $"[{adjustedScale.X},{adjustedScale.Y},{adjustedScale.Width},{adjustedScale.Height}]";
        }

        /// <summary>
        /// A clickOption of "Yes" first clicks the element with the real mouse. "Simulated Input"
        /// clears the text with a page request. Any other value focuses the element with a
        /// simulated click and then types Ctrl+Home, Ctrl+Shift+End and Delete to select and delete
        /// everything. SendKeys goes to the foreground window, so the browser must have focus.
        /// </summary>
        private static void BrowserClearElement(WebElement webElement, string inputType, string clickOption)
        {
            if (clickOption == "Yes")
                BrowserManualClickElement(webElement);

            if (inputType == "Simulated Input")
            {
                NativeRequest.ProcessRequest(NativeRequest.RequestMethod.ClearInnerTextCode, webElement, _timeout, _engine, _browserProcess, out _);
            }
            else
            {
                NativeRequest.ProcessRequest(NativeRequest.RequestMethod.SimulateClick, webElement, _timeout, _engine, _browserProcess, out _);
                // Gives the page a moment to move focus before the keystrokes arrive.
                Thread.Sleep(100);
                System.Windows.Forms.SendKeys.SendWait("^{HOME}");
                System.Windows.Forms.SendKeys.SendWait("^+{END}");
                System.Windows.Forms.SendKeys.SendWait("{DEL}");
            }
        }

        /// <summary>
        /// The page-side click runs only for a button other than right click with clickType
        /// "Simulated Click"; every other combination falls back to a real mouse click at the
        /// element with the offsets.
        /// </summary>
        private static Process BrowserClickElement(WebElement webElement, string clickType, int xAdjustment, int yAdjustment, string clickButton, string openLinkOptions, string disableDownloadShelf)
        {
            if (clickButton != ClickType.RightClick.GetDescription() && clickType == "Simulated Click")
            {
                // The button description with its spaces removed must name a RequestMethod member.
                // For example, "Double Click" would become "DoubleClick"; a description with no
                // matching member makes Enum.Parse throw ArgumentException.
                var clickMouseOption = clickButton.Replace(" ", string.Empty);
                var clickMethod = (NativeRequest.RequestMethod)Enum.Parse(typeof(NativeRequest.RequestMethod), clickMouseOption);

                // The open-link option travels to the page in the element's Value field.
                webElement.Value = openLinkOptions;
                NativeRequest.ProcessRequest(clickMethod, webElement, _timeout, _engine, _browserProcess, out NativeResponse response);

                //return information to generate new browser
                if (openLinkOptions == "New Window" && clickButton == ClickType.LeftClick.GetDescription())
                {
                    // A new window gets a fresh deadline of _timeout seconds from now. The
                    // browser's reply is handed to the helper that creates the browser
                    // application, and the deadline is shared by the later steps.
                    var timeToEnd = DateTime.Now.AddSeconds(_timeout);
                    NativeBrowserExecutionHelper.CreateBrowserApplication(_browserProcess.ProcessName.ToLower(), response.Result, timeToEnd, _engine, "");

                    // Finds the newly activated process with the same process name as the current
                    // browser; this Process becomes the action's return value.
                    var newProcess = NativeBrowserExecutionHelper.GetActivatedBrowserProcess(_browserProcess.ProcessName.ToLower(), timeToEnd, _engine, "Normal");

                    if (disableDownloadShelf == "Yes")
                    {
                        // The request targets the new window's page, so an empty WebElement is
                        // sent, and only the seconds left before the shared deadline are allowed.
                        NativeRequest.ProcessRequest(NativeRequest.RequestMethod.NavigateToPageDownloadShelf, new WebElement(), (int)(timeToEnd - DateTime.Now).TotalSeconds, _engine, newProcess, out _);
                    }

                    return newProcess;
                }
            }
            else
                BrowserManualClickElement(webElement, clickButton, xAdjustment, yAdjustment);

            return null;
        }

        /// <summary>
        /// With the defaults this is a plain left click at the element. The offsets are added after
        /// the DPI adjustment, so they are screen pixels: an adjusted point of (300,400) with
        /// offsets 5 and -2 clicks at (305,398).
        /// </summary>
        private static void BrowserManualClickElement(WebElement webElement, string clickButton = "Left Click", int xAdjustment = 0, int yAdjustment = 0)
        {
            NativeRequest.ProcessRequest(NativeRequest.RequestMethod.GetElementSize, webElement, _timeout, _engine, _browserProcess, out NativeResponse response);

            //Get Scale and Adjust for Browser Window
            var elementScale = response.Result.Split(new string[] { "@@$@@" }, StringSplitOptions.None);
            var adjustedScale = DPIAdjustmentHelper.GetBrowserAdjustedPoint(_browserProcess, elementScale);

            //Move Cursor and Click
            User32InputFunctions.SetCursorPosition(adjustedScale.X + xAdjustment, adjustedScale.Y + yAdjustment);
            User32InputFunctions.SendMouseClick(clickButton, adjustedScale.X + xAdjustment, adjustedScale.Y + yAdjustment);
        }

        /// <summary>
        /// Existence is judged by whether a text request throws. An exception whose message
        /// contains "Element not found!" means false, any other exception is rethrown, and no
        /// exception means true.
        /// </summary>
        private static bool BrowserElementExists(WebElement webElement)
        {
            bool elementExists;

            try
            {
                NativeRequest.ProcessRequest(NativeRequest.RequestMethod.GetElementText, webElement, _timeout, _engine, _browserProcess, out _);

                elementExists = true;
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("Element not found!"))
                    elementExists = false;
                else
                    throw;
            }

            return elementExists;
        }

        private static bool BrowserGetCheckBoxElementToggleState(WebElement webElement)
        {
            NativeRequest.ProcessRequest(NativeRequest.RequestMethod.GetCurrentToggleState, webElement, _timeout, _engine, _browserProcess, out NativeResponse response);

            // Convert.ToBoolean accepts "true" or "false" in any letter case and returns false for
            // null. Any other text throws FormatException.
            return Convert.ToBoolean(response.Result);
        }

        private static List<string> BrowserGetDropdownOptions(WebElement webElement, string attributeName)
        {
            // The attribute name is carried to the page in Value.
            webElement.Value = attributeName;
            NativeRequest.ProcessRequest(NativeRequest.RequestMethod.GetDropdownOptions, webElement, _timeout, _engine, _browserProcess, out NativeResponse response);

            // Options come back joined by "@*@". An empty reply yields a list holding one empty
            // string, not an empty list.
            return response.Result.Split(new string[] { "@*@" }, StringSplitOptions.None).ToList();
        }

        private static string BrowserGetElementProperty(WebElement webElement, string propertyName)
        {
            // The property name is carried in SelectionRules rather than Value for this request.
            webElement.SelectionRules = propertyName;
            NativeRequest.ProcessRequest(NativeRequest.RequestMethod.GetElementAttribute, webElement, _timeout, _engine, _browserProcess, out NativeResponse response);

            return response.Result;
        }

        private static object BrowserGetTableCellValue(WebElement webElement, int row, int column)
        {
            throw new NotImplementedException("'GetTableCellValue' has not been implemented for Native Browser Automation");
        }

        private static DataTable BrowserGetTable(WebElement webElement)
        {
            DataTable returnTable = new DataTable();
            // The request sits outside the try, so its own failures propagate with their original
            // message. Only HTML parsing and table building are wrapped.
            NativeRequest.ProcessRequest(NativeRequest.RequestMethod.DesktopGetTable, webElement, _timeout, _engine, _browserProcess, out NativeResponse response);

            try
            {
                // Load String into HTML Doc format
                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(response.Result);

                //See if there are columns in the table
                var columnCollection = doc.DocumentNode.SelectNodes("//tr/th");

                //If no columns exist, iterate through the rows to find the maximum number of columns in the table
                // and create that many empty, generic columns; otherwise import the found columns with their names
                if ((columnCollection == null) || (columnCollection.Count == 0))
                {
                    // Without headers, the column count is the largest number of direct td
                    // children in any row. Rows with 2, 3 and 1 cells give three columns, which
                    // DataTable names Column1 to Column3 because they are added without names.
                    int maxColumns = 0;
                    foreach (var row in doc.DocumentNode.SelectNodes("//tr"))
                    {
                        if (row.ChildNodes.Where(node => node.Name == "td").Count() > maxColumns)
                        {
                            maxColumns = row.ChildNodes.Where(node => node.Name == "td").Count();
                        }
                    }
                    returnTable.Columns.AddRange(Enumerable.Range(1, maxColumns).Select(dc => new DataColumn()).ToArray());
                }
                else
                {
                    foreach (HtmlNode column in columnCollection)
                    {
                        // Header text loses tabs, newlines and carriage returns and is trimmed.
                        // Two headers with the same text make Columns.Add throw, and that becomes
                        // the generic error below.
                        returnTable.Columns.Add(Regex.Replace(column.InnerText, @"\t|\n|\r", "").Trim());
                    }
                }

                //Import the rows into the data table
                foreach (HtmlNode row in doc.DocumentNode.SelectNodes("//tr[td]"))
                {
                    // Only rows that contain td cells are imported, so a header row made only of
                    // th is skipped. A row with fewer cells than columns leaves the rest empty,
                    // and a row with more throws.
                    returnTable.Rows.Add(row.SelectNodes("td").Select(td => Regex.Replace(td.InnerText, @"\t|\n|\r", "").Trim()).ToArray());
                }
            }
            catch (Exception)
            {
                // Any parse failure is reported with this one message, including SelectNodes
                // returning null when the HTML has no rows.
                throw new Exception("Unable to find table attributes inside the provided element.");
            }

            return returnTable;
        }

        private static string BrowserGetText(WebElement webElement)
        {
            NativeRequest.ProcessRequest(NativeRequest.RequestMethod.GetInnerText, webElement, _timeout, _engine, _browserProcess, out NativeResponse response);
            return response.Result;
        }

        /// <summary>
        /// "Simulate Hover" triggers hover on the page. Any other value moves the real cursor to
        /// the adjusted element point plus the offsets without clicking. Both paths then block the
        /// thread for hoverTime milliseconds so the hover can take effect.
        /// </summary>
        private static void BrowserHoverOverElement(WebElement webElement, int hoverTime, int xAdjust, int yAdjust, string hoverType)
        {
            if(hoverType == "Simulate Hover")
            {
                NativeRequest.ProcessRequest(NativeRequest.RequestMethod.SimulateHover, webElement, _timeout, _engine, _browserProcess, out _);
            }
            else
            {
                NativeRequest.ProcessRequest(NativeRequest.RequestMethod.GetElementSize, webElement, _timeout, _engine, _browserProcess, out NativeResponse response);

                //Get Scale and Adjust for Browser Window
                var elementScale = response.Result.Split(new string[] { "@@$@@" }, StringSplitOptions.None);
                var adjustedScale = DPIAdjustmentHelper.GetBrowserAdjustedPoint(_browserProcess, elementScale);

                //Move Cursor 
                User32InputFunctions.SetCursorPosition(adjustedScale.X + xAdjust, adjustedScale.Y + yAdjust);
            }

            Thread.Sleep(hoverTime);
        }

        private static void BrowserScrollElement(WebElement webElement)
        {
            NativeRequest.ProcessRequest(NativeRequest.RequestMethod.ScrollToWebElement, webElement, _timeout, _engine, _browserProcess, out _);
        }

        /// <summary>
        /// After an optional real click, a simulated click always focuses the element. The key
        /// table is then played back through User32, with keyUpDefault controlling key releases.
        /// </summary>
        private static async Task BrowserSendKey(WebElement webElement, Core.Interfaces.IAutomationEngineInstance engine, DataTable keyActions, string keyUpDefault, string clickOption)
        {
            if (clickOption == "Yes")
                BrowserManualClickElement(webElement);

            NativeRequest.ProcessRequest(NativeRequest.RequestMethod.SimulateClick, webElement, _timeout, _engine, _browserProcess, out _);

            await User32InputFunctions.SendKeys(engine, keyActions, keyUpDefault);
        }

        private static void BrowserSetCheckBoxElementToggleState(WebElement webElement, string toggleType)
        {
            // The toggle type is passed to the page in SelectionRules.
            webElement.SelectionRules = toggleType;
            NativeRequest.ProcessRequest(NativeRequest.RequestMethod.ApplyToggleState, webElement, _timeout, _engine, _browserProcess, out _);
        }

        private static void BrowserSetDropdownOption(WebElement webElement, string selectionType, object selectionValue)
        {
            // The value is sent as text, so a null selectionValue throws NullReferenceException
            // here; selectionType tells the page how to match it.
            webElement.Value = selectionValue.ToString();
            webElement.SelectionRules = selectionType;
            NativeRequest.ProcessRequest(NativeRequest.RequestMethod.SetDropdownOption, webElement, _timeout, _engine, _browserProcess, out _);
        }

        private static void BrowserSetSecureText(WebElement webElement, SecureString secureText, string inputType, string enableInterpolatedHotkeys,
            string clearOption, string clickOption)
        {
            // The secure text is converted to a plain string and then follows exactly the
            // BrowserSetValue path, with the same input, hotkey, clear and click options.
            var plainTextPassword = RenlaTo.Core.Utilities.CommonUtilities.VariableMethods.ConvertSecureStringToString(secureText);

            BrowserSetValue(webElement, plainTextPassword, inputType, enableInterpolatedHotkeys, clearOption, clickOption); 
        }

        private static void BrowserSetTableCellValue(WebElement webElement, int row, int column, object value, string inputType,
            string enableInterpolatedHotkeys, string clearOption, string clickOption)
        {
            throw new NotImplementedException("'SetTableCellValue' has not been implemented for Native Browser Automation");
        }

        /// <summary>
        /// value must be a string or null because of the cast below. "Simulated Input" sets the
        /// text through a page request that also receives clearOption. Any other inputType sends a
        /// simulated click with the same fields to focus the element.
        /// </summary>
        private static void BrowserSetValue(WebElement webElement, object value, string inputType, string enableInterpolatedHotkeys, string clearOption, string clickOption)
        {
            if (clickOption == "Yes")
                BrowserManualClickElement(webElement);

            var inputData = (string)value;

            //Select Input Type
            NativeRequest.RequestMethod method;
            if (inputType == "Simulated Input")
                method = NativeRequest.RequestMethod.SetInnerTextCode;
            else
                method = NativeRequest.RequestMethod.SimulateClick;

            webElement.Value = inputData;
            webElement.SelectionRules = clearOption;
            NativeRequest.ProcessRequest(method, webElement, _timeout, _engine, _browserProcess, out _);

            // Only "Manual Input" types the text with real keystrokes. Any other inputType than
            // the two named strings gets the focusing click but nothing is typed.
            if (inputType == "Manual Input")
            {
                if (enableInterpolatedHotkeys == "No")
                {
                    // Braces around each SendKeys special character make them type literally:
                    // "a+b(c)" becomes "a{+}b{(}c{)}". With hotkeys enabled the raw text is sent
                    // instead, so "^a" presses Ctrl+A.
                    var inputTextFormatted = Regex.Replace(inputData, @"[+^%~(){}]", "{$0}");
                    System.Windows.Forms.SendKeys.SendWait(inputTextFormatted);
                }
                else
                    System.Windows.Forms.SendKeys.SendWait(inputData);
            }

        }

        private static void BrowserWaitForClickOnElement(WebElement webElement, Core.Interfaces.IAutomationEngineInstance engine, DateTime timeToEnd, UserInteractionHelper userHelper)
        {
            throw new NotImplementedException("'WaitForClickOnElement' has not been implemented for Native Browser Automation");
        }

        /// <summary>
        /// Unlike BrowserElementExists, this method checks the reply text rather than an exception:
        /// a Result equal to "Element not found!" throws, and any other reply counts as found.
        /// </summary>
        private static void BrowserWaitForElementToExist(WebElement webElement)
        {
            NativeRequest.ProcessRequest(NativeRequest.RequestMethod.GetElementText, webElement, _timeout, _engine, _browserProcess, out NativeResponse response);

            if (response.Result == "Element not found!")
            {
                throw new Exception("Element was not found within the allowed time.");
            }
        }

        private static void BrowserWaitForKeyPressOnElement(WebElement webElement, Core.Interfaces.IAutomationEngineInstance engine, DateTime timeToEnd, UserInteractionHelper userHelper)
        {            
            throw new NotImplementedException("'WaitForKeyPressOnElement' has not been implemented for Native Browser Automation");
        }
        #endregion
    }
}
