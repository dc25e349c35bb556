/*
 * Backs the calendar list page, where IsBusy is the single reload trigger: appearing, adding and a
 * refresh each end with it set to true, and the load refills Items and clears it. Tapping a
 * calendar navigates to the detail page with its ExternalID as the CalendarId query value.
 */
using CalendarToolbox.Helpers;
using CalendarToolbox.Views;
using Plugin.Calendars.Abstractions;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace CalendarToolbox.ViewModels
{
    public class CalendarsViewModel : BaseViewModel
    {
        public ObservableCollection<Calendar> Items { get; } = new ObservableCollection<Calendar>();

        /// <summary>
        /// Only sets IsBusy; the RefreshView bound to it then runs LoadItemsCommand.
        /// </summary>
        public ICommand PageAppearingCommand { get; }
        public ICommand LoadItemsCommand { get; }
        public ICommand AddItemCommand { get; }
        public ICommand ItemTapped { get; }

        public CalendarsViewModel()
        {
            PageAppearingCommand = CommandHelper.Create(() => IsBusy = true);
            LoadItemsCommand = CommandHelper.Create(LoadItemsAsync);
            AddItemCommand = CommandHelper.Create(AddItemAsync);
            ItemTapped = CommandHelper.Create<Calendar>(OnItemTapped);
        }

        async Task LoadItemsAsync()
        {
            try
            {
                // Cleared first so a reload replaces the list rather than appending to it; true
                // makes the store fetch again, which is how calendars added elsewhere show up.
                Items.Clear();
                foreach (var calendar in await DataStore.GetAllAsync(true))
                {
                    Items.Add(calendar);
                }
            }
            finally
            {
                // In finally so IsBusy drops even if loading throws; left true, later sets to true
                // would change nothing and no reload could start.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Saves a calendar under the name asked for, then reloads the list; a blank name saves nothing.
        /// </summary>
        async Task AddItemAsync()
        {
            var name = await Shell.Current.DisplayPromptAsync("New calendar", "Name:");
            if (!string.IsNullOrWhiteSpace(name))
            {
                await DataStore.AddAsync(new Calendar { Name = name });
                IsBusy = true;
            }
        }

        /// <summary>
        /// For ExternalID 1 this navigates to "CalendarDetailPage?CalendarId=1", the route AppShell
        /// registers.
        /// </summary>
        Task OnItemTapped(Calendar calendar)
            => Shell.Current.GoToAsync($"{nameof(CalendarDetailPage)}?{nameof(CalendarDetailViewModel.CalendarId)}={calendar.ExternalID}");
    }
}
