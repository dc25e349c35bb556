/*
 * Loads the shell from XAML and registers the detail page as a route named after its class.
 */
using CalendarToolbox.Views;
using Xamarin.Forms;

namespace CalendarToolbox
{
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();
            Routing.RegisterRoute(nameof(CalendarDetailPage), typeof(CalendarDetailPage));
        }
    }
}
