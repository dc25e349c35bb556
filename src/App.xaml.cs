using CalendarToolbox.Models.Consts;
using CalendarToolbox.Services;
using CalendarToolbox.Themes;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Plugin.Calendars.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]

namespace CalendarToolbox
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            DependencyService.Register<IDataStore<Calendar>, DeviceCalendarsDataStore>();
            MainPage = new AppShell();

            // The theme follows the phone's, now and whenever it changes.
            ThemeHelper.SetAppTheme(RequestedTheme);
            RequestedThemeChanged += (sender, e) => ThemeHelper.SetAppTheme(e.RequestedTheme);
        }

        protected override void OnStart()
        {
#if DEBUG
            AppCenter.Start(Keys.MicrosoftAppCenterDebugKey, typeof(Analytics), typeof(Crashes));
#else
            AppCenter.Start(Keys.MicrosoftAppCenterKey, typeof(Analytics), typeof(Crashes));
#endif
        }
    }
}
