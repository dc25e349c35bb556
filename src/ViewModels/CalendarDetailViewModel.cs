/*
 * Backs the calendar detail page: Shell navigation hands in the calendar id, its setter starts
 * loading that calendar, and the edit and delete commands, built by CommandHelper, act on the
 * loaded one. Delete removes it by ExternalID and then navigates one level back.
 */
using CalendarToolbox.Helpers;
using Plugin.Calendars.Abstractions;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace CalendarToolbox.ViewModels
{
    [QueryProperty(nameof(CalendarId), nameof(CalendarId))]
    public class CalendarDetailViewModel : BaseViewModel
    {
        Calendar calendar;
        public Calendar Calendar
        {
            get => calendar;
            set => SetProperty(ref calendar, value);
        }

        /// <summary>
        /// The calendar's ExternalID, given by Shell navigation; loads the calendar from the data store.
        /// </summary>
        public string CalendarId
        {
            set => LoadCalendar(value);
        }

        public ICommand EditCommand { get; }
        public ICommand DeleteCommand { get; }

        public CalendarDetailViewModel()
        {
            EditCommand = CommandHelper.Create(EditAsync);
            DeleteCommand = CommandHelper.Create(DeleteAsync);
        }

        /// <summary>
        /// Fire-and-forget from the property setter, which cannot await: Calendar stays null until
        /// GetAsync completes, and SetProperty then notifies the page.
        /// </summary>
        async void LoadCalendar(string id) => Calendar = await DataStore.GetAsync(id);

        /// <summary>
        /// Renames the calendar to the name asked for; a blank name saves nothing.
        /// </summary>
        async Task EditAsync()
        {
            var name = await Shell.Current.DisplayPromptAsync("Rename calendar", "Name:", initialValue: Calendar.Name);
            if (!string.IsNullOrWhiteSpace(name))
            {
                Calendar.Name = name;
                await DataStore.UpdateAsync(Calendar);
                // Calendar is still the same object, so assigning it through SetProperty would see
                // no change; raising the event by hand makes the page reread the new name.
                OnPropertyChanged(nameof(Calendar));
            }
        }

        async Task DeleteAsync()
        {
            await DataStore.DeleteAsync(Calendar.ExternalID);
            await Shell.Current.GoToAsync("..");
        }
    }
}
