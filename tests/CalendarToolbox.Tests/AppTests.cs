/*
 * Drives the whole app end to end through the console phone: each test starts from a fresh
 * calendar file holding an editable "Personal" (id 1) and a read-only "Holidays" (id 2), types
 * permission answers and prompt replies into Console input, then checks the text Program.Show
 * renders or the state of the shell, store and view models. Tests run one at a time because they
 * share Console, the environment, the static permission answers, CrossCalendars.Current and
 * Shell.Current.
 */
using CalendarToolbox.BL;
using CalendarToolbox.Helpers;
using CalendarToolbox.Models.Consts;
using CalendarToolbox.Services;
using CalendarToolbox.Themes;
using CalendarToolbox.Views;
using Phone;
using Plugin.Calendars;
using Plugin.Calendars.Abstractions;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CalendarToolbox.Tests
{
    public class AppTests
    {
        public AppTests()
        {
            // Cleared so each test's permission questions are asked again instead of reusing an
            // earlier test's answers.
            Permissions.Answers.Clear();
            var file = Path.GetTempFileName();
            // Holidays has no CanEditCalendar, so it deserializes as false and the stub store
            // refuses to update or delete it.
            File.WriteAllText(file, """[{"Name":"Personal","ExternalID":"1","CanEditCalendar":true},{"Name":"Holidays","ExternalID":"2"}]""");
            Environment.SetEnvironmentVariable("CALENDARS_FILE", file);
            // Recreated after setting the variable, because PhoneCalendars reads CALENDARS_FILE
            // and the file's contents only in its constructor.
            CrossCalendars.Current = new PhoneCalendars();
        }

        /// <summary>
        /// Runs the steps with the lines typed on the console, and returns what they printed.
        /// </summary>
        static string Type(string lines, Action steps)
        {
            var output = new StringWriter();
            Console.SetOut(output);
            // Set before the steps run, so every Console.ReadLine during them, whether a
            // permission question or a name prompt, takes the next line in order.
            Console.SetIn(new StringReader(lines));
            steps();
            return output.ToString();
        }

        /// <summary>
        /// The two default lines answer the read and then the write permission question that
        /// loading the list asks; Show then renders the first page.
        /// </summary>
        static string StartAndShow(string lines = "y\ny\n") => Type(lines, () => Program.Start()) + Program.Show();

        [Fact]
        public void StartShowsCalendarsPageInPhonesThemeAndStartsAppCenter()
        {
            var output = StartAndShow();

            Assert.IsType<CalendarsPage>(Shell.Current.CurrentPage);
            Assert.IsType<LightTheme>(Application.Current.Resources.MergedDictionaries.Single());
            Assert.Contains("Status bar: white", output);
            Assert.Contains($"App Center started with {Keys.MicrosoftAppCenterDebugKey}", output);
        }

        [Fact]
        public async Task ListShowsEveryCalendarAndRefreshShowsNewOnes()
        {
            Assert.Contains("1. Personal\n2. Holidays", StartAndShow());

            await CrossCalendars.Current.AddOrUpdateCalendarAsync(new Calendar { Name = "Work" });
            Program.Do("refresh");
            // Refresh must force a reload, since the store kept the two calendars from start-up;
            // IsBusy being false shows LoadItemsAsync's finally ran.
            Assert.Contains("3. Work\nLocal", Program.Show());
            Assert.False(((ViewModels.CalendarsViewModel)Shell.Current.CurrentPage.BindingContext).IsBusy);
        }

        [Fact]
        public void ListIsEmptyWhenPermissionIsRefused()
            => Assert.DoesNotContain("1.", StartAndShow("n\n"));

        [Fact]
        public void TappingCalendarShowsItsDetails()
        {
            StartAndShow();
            // Taps the second list item, Holidays; being read-only it shows an unticked edit box,
            // no Edit button and a permissions warning instead.
            Program.Do("2");
            var output = Program.Show();

            Assert.Contains("== Holidays", output);
            Assert.Contains("External ID: 2\nColor:\nCan edit calendar: [ ]", output);
            Assert.Contains("App doesn't have permissions", output);
            Assert.DoesNotContain("[Edit]", output);

            Program.Do("back");
            Program.Do("1");
            Assert.Contains("[Edit] [Delete]", Program.Show());
        }

        [Fact]
        public void PhoneThemeChangeSwitchesAppThemeAndStatusBar()
        {
            StartAndShow();

            // Do("dark") raises the app's theme-changed event as the phone would; the captured
            // output must be exactly one status-bar line.
            Assert.Equal("Status bar: #FF1E1E1E\n", Type("", () => Program.Do("dark")));
            Assert.IsType<DarkTheme>(Application.Current.Resources.MergedDictionaries.Single());
            Assert.Equal("Status bar: white\n", Type("", () => Program.Do("light")));
            Assert.IsType<LightTheme>(Application.Current.Resources.MergedDictionaries.Single());
        }

        [Fact]
        public void AddSavesCalendarUnderTypedName()
        {
            StartAndShow("y\ny\nWork\n");
            Program.Do("Add");
            Assert.Contains("3. Work", Program.Show());
        }

        [Fact]
        public void AddWithBlankNameSavesNothing()
        {
            // The name typed is a single space, which counts as blank, so the stub still holds its
            // 2 calendars.
            StartAndShow("y\ny\n \n");
            Program.Do("Add");
            Assert.Equal(2, CrossCalendars.Current.GetCalendarsAsync().Result.Count);
        }

        [Fact]
        public void EditRenamesCalendar()
        {
            StartAndShow();
            Program.Do("1");
            // Show fills Presses with this page's toolbar buttons, so it must run before
            // Do("Edit") can find them.
            Program.Show();

            // The prompt prints the current name in brackets as its initial value, then reads
            // "Home" as the answer; the page title follows the renamed calendar.
            Assert.Contains("[Personal]", Type("Home\n", () => Program.Do("Edit")));
            Assert.StartsWith("== Home", Program.Show());
            Program.Do("back");
            Assert.Contains("1. Home", Program.Show());
        }

        [Fact]
        public void DeleteRemovesCalendarAndGoesBack()
        {
            StartAndShow();
            Program.Do("1");
            Program.Show();
            Program.Do("Delete");

            Assert.StartsWith("== Calendars [Add]\n1. Holidays", Program.Show());
        }

        [Theory]
        [InlineData("n\n", 1, false)]
        [InlineData("y\nn\n", 2, false)]
        [InlineData("y\ny\n", 2, true)]
        public void PermissionsAskWriteOnlyAfterReadIsGranted(string answers, int questions, bool granted)
        {
            var result = false;
            var output = Type(answers, () => result = CalendarService.RequestPermissionsAsync().Result);

            // Each question prints "Allow" once, so pieces minus one counts questions: "y\nn\n"
            // asks 2 and returns false, while "n\n" stops after 1.
            Assert.Equal(questions, output.Split("Allow").Length - 1);
            Assert.Equal(granted, result);
        }

        [Fact]
        public async Task DataStoreKeepsCalendarsUntilForcedRefresh()
        {
            Permissions.Answers[typeof(Permissions.CalendarRead)] = Permissions.Answers[typeof(Permissions.CalendarWrite)] = PermissionStatus.Granted;
            var store = new DeviceCalendarsDataStore();
            await store.GetAllAsync();
            await CrossCalendars.Current.AddOrUpdateCalendarAsync(new Calendar { Name = "Work" });

            Assert.Null(await store.GetAsync("3"));
            // The store still serves the two calendars it loaded before Work was added, until
            // GetAllAsync(true) reloads all three.
            Assert.Equal(2, (await store.GetAllAsync()).Count());
            Assert.Equal(3, (await store.GetAllAsync(true)).Count());
            Assert.False(await store.DeleteAsync("2"));
            Permissions.Answers[typeof(Permissions.CalendarRead)] = PermissionStatus.Denied;
            Assert.False(await store.AddAsync(new Calendar()));
            Assert.Equal(3, (await store.GetAllAsync()).Count());
        }

        [Fact]
        public void CommandHelperWrapsCanExecute()
        {
            Assert.True(CommandHelper.Create(() => Task.CompletedTask).CanExecute(null));
            Assert.False(CommandHelper.Create(() => Task.CompletedTask, () => false).CanExecute("ignored"));
            // CanExecute's parameter is cast to int, so a string throws InvalidCastException
            // rather than returning false.
            Assert.Throws<InvalidCastException>(() => CommandHelper.Create<int>(() => Task.CompletedTask, number => true).CanExecute("text"));
        }
    }
}
