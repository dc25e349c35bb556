/*
 * Replaces the app's merged resource dictionaries with the chosen theme and sets the native status
 * bar to match, through a platform service taken from DependencyService.
 */
using CalendarToolbox.Models.InterplatformCommunication;
using Xamarin.Forms;

namespace CalendarToolbox.Themes
{
    internal class ThemeHelper
    {
        public static bool SetAppTheme(OSAppTheme selectedTheme)
        {
            var statusBarStyleManager = DependencyService.Get<IStatusBarStyleManager>();
            var mergedDictionaries = Application.Current.Resources.MergedDictionaries;

            if (mergedDictionaries is not null)
            {
                // Clearing first leaves exactly one theme merged; for any value other than Light
                // or Dark the list stays empty, yet the method still returns true.
                mergedDictionaries.Clear();

                switch (selectedTheme)
                {
                    case OSAppTheme.Light:
                        mergedDictionaries.Add(new LightTheme());
                        statusBarStyleManager.SetWhiteStatusBar();
                        break;

                    case OSAppTheme.Dark:
                        var darkTheme = new DarkTheme();
                        mergedDictionaries.Add(darkTheme);
                        // The dark theme's StatusBarColor resource must be a Color, or this cast
                        // throws.
                        statusBarStyleManager.SetColoredStatusBar(((Color) darkTheme["StatusBarColor"]).ToHex());
                        break;
                }

                return true;
            }

            return false;
        }
    }
}
