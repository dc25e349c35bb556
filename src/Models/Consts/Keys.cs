/*
 * Holds the App Center key strings as compile-time constants.
 */
namespace CalendarToolbox.Models.Consts
{
    public static class Keys
    {
        public const string MicrosoftAppCenterKey = "android=YOUR_APP_CENTER_SECRET;";
        public const string MicrosoftAppCenterDebugKey = "android=YOUR_APP_CENTER_DEBUG_SECRET;";
    }
}
