// Stand-in for the phone (there is none here): plays the Xamarin.Forms platform's part in a console.
using CalendarToolbox;
using CalendarToolbox.Models.InterplatformCommunication;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    public static class Program
    {
        static readonly PlatformServices Platform = new();
        static readonly Dictionary<string, Action> Presses = new();

        static Program()
        {
            Device.PlatformServices = Platform;
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<IStatusBarStyleManager, StatusBar>();
            MessagingCenter.Subscribe<Page, PromptArguments>(Platform, Page.PromptSignalName, (page, prompt) =>
            {
                Console.WriteLine($"{prompt.Title}: {prompt.Message} [{prompt.InitialValue}]");
                prompt.SetResult(Console.ReadLine());
            });
        }

        public static void Main()
        {
            Start();
            for (var line = ""; line != null; line = Console.ReadLine())
            {
                try
                {
                    Do(line.Trim());
                    Console.WriteLine(Show());
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
        }

        public static App Start()
        {
            Platform.RequestedTheme = OSAppTheme.Light;
            var app = new App();
            var shell = (Shell)app.MainPage;
            shell.IsPlatformEnabled = true;
            app.SendStart();
            CreateContent(shell, null);
            shell.Navigated += CreateContent;
            return app;
        }

        static void CreateContent(object sender, EventArgs e)
        {
            ((IShellContentController)Shell.Current.CurrentItem.CurrentItem.CurrentItem).GetOrCreateContent();
            Shell.Current.CurrentPage.IsPlatformEnabled = true;
        }

        public static void Do(string line)
        {
            var page = Shell.Current.CurrentPage;
            if (int.TryParse(line, out var number))
            {
                var item = (View)((IElementController)All(page).OfType<CollectionView>().Single()).LogicalChildren[number - 1];
                var tap = item.GestureRecognizers.OfType<TapGestureRecognizer>().Single();
                tap.Command.Execute(tap.CommandParameter);
            }
            else if (line == "back")
            {
                Shell.Current.GoToAsync("..");
            }
            else if (line == "refresh")
            {
                All(page).OfType<RefreshView>().Single().IsRefreshing = true;
            }
            else if (line == "dark" || line == "light")
            {
                Platform.RequestedTheme = line == "dark" ? OSAppTheme.Dark : OSAppTheme.Light;
                Application.Current.TriggerThemeChanged(new AppThemeChangedEventArgs(Platform.RequestedTheme));
            }
            else if (Presses.TryGetValue(line, out var press))
            {
                press();
            }
        }

        public static string Show()
        {
            var page = Shell.Current.CurrentPage;
            Presses.Clear();
            var toolbar = page.ToolbarItems.Select(item => Press(item.Text, item.Command, item.CommandParameter));
            return $"== {page.Title} {string.Join(" ", toolbar)}\n{Show(page)}\n";
        }

        static string Show(Element element) => element switch
        {
            VisualElement { IsVisible: false } => "",
            Label label => label.Text,
            Button button => Press(button.Text, button.Command, button.CommandParameter),
            CheckBox checkBox => checkBox.IsChecked ? "[x]" : "[ ]",
            CollectionView list => string.Join("\n", ItemViews(list).Select((view, i) => $"{i + 1}. {Show(view)}")),
            StackLayout { Orientation: StackOrientation.Horizontal } row => Join(" ", row.Children),
            _ => Join("\n", ((IElementController)element).LogicalChildren),
        };

        static string Join(string separator, IEnumerable<Element> elements)
            => string.Join(separator, elements.Select(Show).Where(text => !string.IsNullOrEmpty(text)));

        static string Press(string text, ICommand command, object parameter)
        {
            Presses[text] = () => command.Execute(parameter);
            return $"[{text}]";
        }

        static IEnumerable<View> ItemViews(CollectionView list)
        {
            foreach (var old in ((IElementController)list).LogicalChildren.ToList())
            {
                list.RemoveLogicalChild(old);
            }

            foreach (var item in list.ItemsSource)
            {
                var view = (View)list.ItemTemplate.CreateContent();
                view.BindingContext = item;
                list.AddLogicalChild(view);
                yield return view;
            }
        }

        static IEnumerable<Element> All(Element element)
            => new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(All));
    }

    class PlatformServices : IPlatformServices
    {
        static Exception NotOnThisPhone => new NotSupportedException();

        public OSAppTheme RequestedTheme { get; set; }
        /// <summary>
        /// Fixed to false here, and BeginInvokeOnMainThread runs the action at once on the caller's
        /// thread, whereas Xamarin.Forms on a device reports whether the caller is off the UI
        /// thread and queues the action to the main thread.
        /// </summary>
        public bool IsInvokeRequired => false;
        /// <summary>
        /// Throws here; on a device it names the platform, such as "Android" or "iOS".
        /// </summary>
        public string RuntimePlatform => throw NotOnThisPhone;
        public void BeginInvokeOnMainThread(Action action) => action();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        /// <summary>
        /// Every named size is 14 here; the real platforms return a size that depends on the
        /// NamedSize and the platform.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        public Ticker CreateTicker() => throw NotOnThisPhone;
        public string GetHash(string input) => throw NotOnThisPhone;
        public string GetMD5Hash(string input) => throw NotOnThisPhone;
        public Color GetNamedColor(string name) => throw NotOnThisPhone;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw NotOnThisPhone;
        public IIsolatedStorageFile GetUserStoreForApplication() => throw NotOnThisPhone;
        public void OpenUriAction(Uri uri) => throw NotOnThisPhone;
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw NotOnThisPhone;
        public void QuitApplication() => throw NotOnThisPhone;
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw NotOnThisPhone;
    }

    class SystemResources : ISystemResourcesProvider
    {
        /// <summary>
        /// An empty dictionary here; the platforms fill it with their system styles for
        /// Device.Styles.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    class StatusBar : IStatusBarStyleManager
    {
        public void SetWhiteStatusBar() => Console.WriteLine("Status bar: white");
        public void SetColoredStatusBar(string hexColor) => Console.WriteLine($"Status bar: {hexColor}");
    }
}
