// Stand-in for Xamarin.CommunityToolkit's AsyncCommand (not served here): what CommandHelper calls.
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Xamarin.CommunityToolkit.ObjectModel
{
    public interface IAsyncCommand : ICommand
    {
        Task ExecuteAsync();
    }

    public interface IAsyncCommand<TExecute> : ICommand
    {
        Task ExecuteAsync(TExecute parameter);
    }

    public interface IAsyncCommand<TExecute, TCanExecute> : IAsyncCommand<TExecute> { }

    public class AsyncCommand<TExecute, TCanExecute>(Func<TExecute, Task> execute, Func<TCanExecute, bool>? canExecute = null,
        Action<Exception>? onException = null, bool continueOnCapturedContext = false, bool allowsMultipleExecutions = true)
        : IAsyncCommand<TExecute, TCanExecute>
    {
        int executions;

        public event EventHandler? CanExecuteChanged;

        public bool CanExecute(object? parameter)
            => (allowsMultipleExecutions || executions == 0) && (canExecute?.Invoke((TCanExecute)parameter!) ?? true);

        public async void Execute(object? parameter) => await ExecuteAsync((TExecute)parameter!);

        public async Task ExecuteAsync(TExecute parameter)
        {
            executions++;
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            try
            {
                await execute(parameter).ConfigureAwait(continueOnCapturedContext);
            }
            catch (Exception exception) when (onException != null)
            {
                onException(exception);
            }
            finally
            {
                executions--;
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class AsyncCommand(Func<Task> execute, Func<object?, bool>? canExecute = null, Action<Exception>? onException = null,
        bool continueOnCapturedContext = false, bool allowsMultipleExecutions = true)
        : AsyncCommand<object?, object?>(_ => execute(), canExecute, onException, continueOnCapturedContext, allowsMultipleExecutions), IAsyncCommand
    {
        public Task ExecuteAsync() => ExecuteAsync(null);
    }
}
