namespace RenlaTo.Commands.UIAutomation.Library.Desktop
{
    /// <summary>
    /// Waits for the user's click or key press; the native browser actions that take it are not
    /// implemented.
    /// </summary>
    public class UserInteractionHelper
    {
    }
}
