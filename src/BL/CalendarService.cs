/*
 * Wraps the cross-platform calendar plugin so that calendar reads, saves and deletes first get
 * read and write calendar permission through Xamarin.Essentials. Each public operation calls
 * RequestPermissionsAsync before it touches the plugin. When access is not granted, it returns an
 * empty list or false instead of calling the plugin.
 */
using Plugin.Calendars;
using Plugin.Calendars.Abstractions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace CalendarToolbox.BL
{
    public static class CalendarService
    {
        public static async Task<bool> RequestPermissionsAsync()
        {
            PermissionStatus readStatus = await Permissions.CheckStatusAsync<Permissions.CalendarRead>();
            PermissionStatus writeStatus = await Permissions.CheckStatusAsync<Permissions.CalendarWrite>();

            if (readStatus != PermissionStatus.Granted)
            {
                readStatus = await Permissions.RequestAsync<Permissions.CalendarRead>();
            }

            // Write permission is asked for only once read is granted, so a refused read prompt is
            // not followed by a second prompt and the method returns false.
            if (writeStatus != PermissionStatus.Granted && readStatus == PermissionStatus.Granted)
            {
                writeStatus = await Permissions.RequestAsync<Permissions.CalendarWrite>();
            }

            return readStatus == PermissionStatus.Granted && writeStatus == PermissionStatus.Granted;
        }

        public static async Task<IList<Calendar>> GetCalendarsAsync()
        {
            if (!await RequestPermissionsAsync())
            {
                // An empty list, not null, lets callers enumerate the result without a null check.
                return new List<Calendar>();
            }

            return await CrossCalendars.Current.GetCalendarsAsync();
        }

        /// <summary>
        /// Returns false without saving when permissions are missing.
        /// </summary>
        public static async Task<bool> AddOrUpdateCalendarAsync(Calendar calendar)
        {
			if (!await RequestPermissionsAsync())
			{
				return false;
			}

			await CrossCalendars.Current.AddOrUpdateCalendarAsync(calendar);
			return true;
        }

		public static async Task<bool> DeleteCalendarAsync(Calendar calendar)
		{
			if (!await RequestPermissionsAsync())
			{
				return false;
			}

			return await CrossCalendars.Current.DeleteCalendarAsync(calendar);
		}

	}
}
