/*
 * Resource dictionary loaded from XAML, which the app merges when the phone's theme is dark.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalendarToolbox.Themes
{
    public partial class DarkTheme : ResourceDictionary
    {
        public DarkTheme()
        {
            InitializeComponent();
        }
    }
}
