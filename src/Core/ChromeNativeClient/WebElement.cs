namespace RenlaTo.Core.ChromeNativeClient
{
    /// <summary>
    /// An element of the page, found by its XPath. Value and SelectionRules carry an action's
    /// arguments along with the request.
    /// </summary>
    public class WebElement
    {
        public string XPath { get; set; }
        public string Value { get; set; }
        public string SelectionRules { get; set; }
    }
}
