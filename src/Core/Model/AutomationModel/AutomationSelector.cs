namespace RenlaTo.Core.Model.AutomationModel
{
    /// <summary>
    /// The element's search parameters. A browser element is found by its XPath.
    /// </summary>
    public class AutomationSelector
    {
        public string XPath { get; set; }
    }
}
