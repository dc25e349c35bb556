namespace CalendarToolbox.Models.InterplatformCommunication
{
    /// <summary>
    /// Each platform registers its own with DependencyService.
    /// </summary>
    public interface IStatusBarStyleManager
    {
        void SetWhiteStatusBar();

        void SetColoredStatusBar(string hexColor);
    }
}
