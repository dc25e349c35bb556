/*
 * Loads the page's XAML layout, then binds it to a new CalendarsViewModel for each page instance.
 */
using CalendarToolbox.ViewModels;

using Xamarin.Forms;

namespace CalendarToolbox.Views
{
    public partial class CalendarsPage : ContentPage
    {
        public CalendarsPage()
        {
            InitializeComponent();

            BindingContext = new CalendarsViewModel();
        }
    }
}
