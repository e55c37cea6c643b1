using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CropRecordsWPF;

/// <summary>
/// A command whose work is a task; it can be awaited (ExecuteAsync) or run from a binding.
/// </summary>
public interface IAsyncCommand : ICommand
{
    Task ExecuteAsync();
    bool CanExecute();
    void RaiseCanExecuteChanged();
}

/// <summary>
/// Run from a binding the task is not awaited: its exception goes to the error handler, when one
/// is given (TaskUtilities.FireAndForgetSafeAsync). A null canExecute lets it always run.
/// </summary>
public class AsyncCommand : IAsyncCommand
{
    public AsyncCommand(Func<Task> execute, Func<bool>? canExecute = null, IErrorHandler? errorHandler = null)
    {
        _execute = execute;
        _canExecute = canExecute;
        _errorHandler = errorHandler;
    }

    public bool CanExecute()
    {
        return _canExecute?.Invoke() ?? true;
    }

    public async Task ExecuteAsync()
    {
        if (CanExecute())
            await _execute();
    }

    public event EventHandler? CanExecuteChanged;

    public void RaiseCanExecuteChanged()
    {
        CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    bool ICommand.CanExecute(object? parameter)
    {
        return CanExecute();
    }

    void ICommand.Execute(object? parameter)
    {
        ExecuteAsync().FireAndForgetSafeAsync(_errorHandler);
    }

    private readonly Func<Task> _execute;
    private readonly Func<bool>? _canExecute;
    private readonly IErrorHandler? _errorHandler;
}
