/*
 * Caches device calendars in memory, loading them lazily through CalendarService and updating the
 * cache after each successful save or delete. Only GetAllAsync and GetAsync fill the cache, so one
 * of them must run before AddAsync, UpdateAsync or DeleteAsync.
 */
using CalendarToolbox.BL;
using CalendarToolbox.Services;
using Plugin.Calendars.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CalendarToolbox.Services
{
    public class DeviceCalendarsDataStore : IDataStore<Calendar>
    {
        private IList<Calendar> items;

		public async Task<bool> AddAsync(Calendar customCalendar)
		{
			if (!await CalendarService.AddOrUpdateCalendarAsync(customCalendar))
			{
				return false;
			}
            items.Add(customCalendar);
			return true;
		}

		public async Task<bool> UpdateAsync(Calendar calendar)
		{
			if (!await CalendarService.AddOrUpdateCalendarAsync(calendar))
			{
				return false;
			}
			// Single needs exactly one cached calendar with this ExternalID and throws on none or
			// several; the old entry is then replaced by the saved object.
			var oldCalendar = items.Where(c => c.ExternalID == calendar.ExternalID).Single();
			items.Remove(oldCalendar);
			items.Add(calendar);

			return true;
		}

		public async Task<bool> DeleteAsync(string id)
        {
            var calendar = items.Where(c => c.ExternalID == id).Single();
            var deleted = await CalendarService.DeleteCalendarAsync(calendar);
            if (deleted)
            {
                items.Remove(calendar);
            }
			return deleted;
        }

        public async Task<Calendar> GetAsync(string id, bool forceRefresh = false)
        {
            await GetAllAsync(forceRefresh);
            return items.SingleOrDefault(s => s.ExternalID == id);
        }

		public async Task<IEnumerable<Calendar>> GetAllAsync(bool forceRefresh = false)
		{
			// Reloads when asked or on first use; otherwise the cached list is returned as it is.
			if (forceRefresh || items == null)
            {
                items = await CalendarService.GetCalendarsAsync();
			}

			return items;
		}
	}
}
