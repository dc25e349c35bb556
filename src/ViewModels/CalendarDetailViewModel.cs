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

        async void LoadCalendar(string id) => Calendar = await DataStore.GetAsync(id);

        async Task EditAsync()
        {
        }

        async Task DeleteAsync()
        {
        }
    }
}
