namespace RenlaTo.Core.Model.ApplicationModel
{
    public class OBAppInstance
    {
        /// <summary>
        /// Holds the application object; here the browser's Process is stored.
        /// </summary>
        public object Value { get; set; }
    }
}
