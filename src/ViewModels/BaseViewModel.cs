/*
 * Base for the view models: it gives each one the calendar data store registered with
 * DependencyService and an IsBusy flag, and raises PropertyChanged for bindings. Setters go
 * through SetProperty, which stores a value and notifies only when it differs, so assigning an
 * equal value raises no event.
 */
using CalendarToolbox.Services;
using Plugin.Calendars.Abstractions;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace CalendarToolbox.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Looked up on each access rather than stored, so the App constructor's registration must
        /// have run before any view model uses it.
        /// </summary>
        public IDataStore<Calendar> DataStore => DependencyService.Get<IDataStore<Calendar>>();

        bool isBusy;
        public bool IsBusy
        {
            get => isBusy;
            set => SetProperty(ref isBusy, value);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
            {
                return;
            }

            backingStore = value;
            OnPropertyChanged(propertyName);
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
