/*
 * Xamarin.Forms page that loads its XAML layout, then binds it to a new detail view model.
 */
using CalendarToolbox.ViewModels;
using Xamarin.Forms;

namespace CalendarToolbox.Views
{
    public partial class CalendarDetailPage : ContentPage
    {
        public CalendarDetailPage()
        {
            InitializeComponent();
            // Each page instance creates its own view model.
            BindingContext = new CalendarDetailViewModel();
        }
    }
}
