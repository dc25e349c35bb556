// Stand-in for Xamarin.CommunityToolkit's EventToCommandBehavior and InvertedBoolConverter (not served here).
using System;
using System.Globalization;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.UI")]

namespace Xamarin.CommunityToolkit.UI
{
    /// <summary>
    /// Runs Command when the element raises EventName, bound against the element's BindingContext.
    /// </summary>
    public class EventToCommandBehavior : Behavior<VisualElement>
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

        public string EventName { get; set; } = "";

        public ICommand? Command
        {
            get => (ICommand?)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        protected override void OnAttachedTo(VisualElement bindable)
        {
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += (sender, e) => BindingContext = bindable.BindingContext;
            // In this stub the event must use the plain EventHandler type and Command always gets
            // null; the toolkit's handler fits any event type and passes CommandParameter or the
            // converted event args.
            bindable.GetType().GetEvent(EventName).AddEventHandler(bindable, new EventHandler((sender, e) =>
            {
                if (Command?.CanExecute(null) == true)
                {
                    Command.Execute(null);
                }
            }));
        }
    }

    public class InvertedBoolConverter : IValueConverter, IMarkupExtension<IValueConverter>
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(bool)value;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(bool)value;

        public IValueConverter ProvideValue(IServiceProvider serviceProvider) => this;

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
