// Stand-in for CClarke.Plugin.Calendars (not served here): the phone's calendar store, in memory or in
// the JSON file that CALENDARS_FILE names.
using Plugin.Calendars.Abstractions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Plugin.Calendars.Abstractions
{
    public class Calendar
    {
        public string? Name { get; set; }
        public string? ExternalID { get; set; }
        public string? AccountName { get; set; }
        public string? Color { get; set; }
        public bool CanEditCalendar { get; set; }
        public bool CanEditEvents { get; set; }

        internal Calendar Copy() => (Calendar)MemberwiseClone();
    }

    public interface ICalendars
    {
        Task<IList<Calendar>> GetCalendarsAsync();
        Task AddOrUpdateCalendarAsync(Calendar calendar);
        Task<bool> DeleteCalendarAsync(Calendar calendar);
    }
}

namespace Plugin.Calendars
{
    public static class CrossCalendars
    {
        public static ICalendars Current { get; set; } = new PhoneCalendars();
    }

    public class PhoneCalendars : ICalendars
    {
        /// <summary>
        /// Calendars come from the JSON file that CALENDARS_FILE names, or start empty, and each
        /// change is written back to that file; the plugin itself reads and writes the device's
        /// calendar store.
        /// </summary>
        readonly string? file = Environment.GetEnvironmentVariable("CALENDARS_FILE");
        readonly List<Calendar> calendars;

        public PhoneCalendars()
            => calendars = file == null ? new() : JsonSerializer.Deserialize<List<Calendar>>(File.ReadAllText(file))!;

        public Task<IList<Calendar>> GetCalendarsAsync()
            => Task.FromResult<IList<Calendar>>(calendars.Select(c => c.Copy()).ToList());

        public Task AddOrUpdateCalendarAsync(Calendar calendar)
        {
            if (calendar.ExternalID == null)
            {
                calendar.ExternalID = Guid.NewGuid().ToString("N");
                calendar.AccountName = "Local";
                calendar.CanEditCalendar = calendar.CanEditEvents = true;
                calendars.Add(calendar.Copy());
            }
            else
            {
                var stored = FindEditable(calendar) ?? throw new InvalidOperationException("Unknown or read-only calendar");
                stored.Name = calendar.Name;
                stored.Color = calendar.Color;
            }

            return Save();
        }

        public Task<bool> DeleteCalendarAsync(Calendar calendar)
        {
            var stored = FindEditable(calendar);
            if (stored != null)
            {
                calendars.Remove(stored);
                Save();
            }

            return Task.FromResult(stored != null);
        }

        Calendar? FindEditable(Calendar calendar)
            => calendars.FirstOrDefault(c => c.ExternalID == calendar.ExternalID && c.CanEditCalendar);

        Task Save()
        {
            if (file != null)
            {
                File.WriteAllText(file, JsonSerializer.Serialize(calendars));
            }

            return Task.CompletedTask;
        }
    }
}
