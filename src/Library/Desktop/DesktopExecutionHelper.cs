using RenlaTo.Core.ChromeNativeClient;
using RenlaTo.Core.Interfaces;
using RenlaTo.Core.Model.AutomationModel;
using System;

namespace RenlaTo.Commands.UIAutomation.Library.Desktop
{
    public class DesktopExecutionHelper
    {
        public enum DesktopAction
        {
            CaptureElementRegion,
            ClearElement,
            ClickElement,
            ElementExists,
            GetCheckBoxElementToggleState,
            GetDropdownOptions,
            GetElementProperty,
            GetTableCellValue,
            GetTable,
            GetText,
            HoverOverElement,
            ScrollElement,
            SendKey,
            SetCheckBoxElementToggleState,
            SetDropdownOption,
            SetSecureText,
            SetTableCellValue,
            SetText,
            WaitForClickOnElement,
            WaitForElementToExist,
            WaitForKeyPressOnElement
        }

        /// <summary>
        /// A browser selector becomes the WebElement by which the browser's automation extension
        /// finds the element; the extension waits for it when a request is made.
        /// </summary>
        public static object WaitForAutomationElement(IAutomationEngineInstance engine, AutomationSelector selector, DateTime timeToEnd)
        {
            return new WebElement { XPath = selector.XPath };
        }
    }
}
