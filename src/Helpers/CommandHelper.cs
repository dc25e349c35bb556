/*
 * Factory methods that build bindable commands: Xamarin Community Toolkit async commands for
 * actions that return a Task, and plain Xamarin.Forms commands for synchronous actions. The async
 * overloads share defaults: they do not resume on the captured context and they allow overlapping
 * executions. The untyped async overloads turn a parameterless or typed canExecute into the
 * object-taking predicate that the toolkit constructor expects.
 */
using System;
using System.Threading.Tasks;

namespace CalendarToolbox.Helpers
{
    public static class CommandHelper
    {
        public static Xamarin.CommunityToolkit.ObjectModel.IAsyncCommand Create(
            Func<Task> action,
            Func<bool>? canExecute = null,
            Action<Exception>? onException = null,
            bool continueOnCapturedContext = false,
            bool allowsMultipleExecutions = true)
        {
            // A parameterless predicate is wrapped so that it ignores the command parameter, and a
            // null predicate is passed through unwrapped.
            var coreCanExecute = canExecute == null
                ? null
                : new Func<object?, bool>(_ => canExecute());

            return new Xamarin.CommunityToolkit.ObjectModel.AsyncCommand(
                action,
                coreCanExecute,
                onException,
                continueOnCapturedContext,
                allowsMultipleExecutions);
        }

        public static Xamarin.CommunityToolkit.ObjectModel.IAsyncCommand Create<TCanExecute>(
            Func<Task> action,
            Func<TCanExecute, bool>? canExecute = null,
            Action<Exception>? onException = null,
            bool continueOnCapturedContext = false,
            bool allowsMultipleExecutions = true)
        {
            // The parameter is cast to TCanExecute, so a binding that supplies a value of another
            // type throws InvalidCastException when the command is evaluated; a null parameter
            // passes the cast only when TCanExecute is a reference type.
            var coreCanExecute = canExecute == null
                ? null
                : new Func<object?, bool>(arg => canExecute((TCanExecute)arg!));

            return new Xamarin.CommunityToolkit.ObjectModel.AsyncCommand(
                action,
                coreCanExecute,
                onException,
                continueOnCapturedContext,
                allowsMultipleExecutions);
        }

        /// <summary>
        /// Uses the same type for the execute and can-execute parameters by forwarding to the
        /// two-type overload.
        /// </summary>
        public static Xamarin.CommunityToolkit.ObjectModel.IAsyncCommand<TExecute> Create<TExecute>(
            Func<TExecute, Task> action,
            Func<TExecute, bool>? canExecute = null,
            Action<Exception>? onException = null,
            bool continueOnCapturedContext = false,
            bool allowsMultipleExecutions = true)
            => Create<TExecute, TExecute>(
                action,
                canExecute,
                onException,
                continueOnCapturedContext,
                allowsMultipleExecutions);


        public static Xamarin.CommunityToolkit.ObjectModel.IAsyncCommand<TExecute, TCanExecute> Create<TExecute, TCanExecute>(
            Func<TExecute, Task> action,
            Func<TCanExecute, bool>? canExecute = null,
            Action<Exception>? onException = null,
            bool continueOnCapturedContext = false,
            bool allowsMultipleExecutions = true)
            => new Xamarin.CommunityToolkit.ObjectModel.AsyncCommand<TExecute, TCanExecute>(
                action,
                canExecute,
                onException,
                continueOnCapturedContext,
                allowsMultipleExecutions);

        /// <summary>
        /// The synchronous overloads add no defaults or wrapping; they only let callers use the one
        /// Create name for both kinds of command.
        /// </summary>
        public static Xamarin.Forms.Command Create(
            Action action)
            => new Xamarin.Forms.Command(action);

        public static Xamarin.Forms.Command Create(
            Action action,
            Func<bool> canExecute)
            => new Xamarin.Forms.Command(action, canExecute);

        public static Xamarin.Forms.Command<T> Create<T>(
            Action<T> action)
            => new Xamarin.Forms.Command<T>(action);

        public static Xamarin.Forms.Command<T> Create<T>(
            Action<T> action,
            Func<T, bool> canExecute)
            => new Xamarin.Forms.Command<T>(action, canExecute);
    }
}
