using CommunityToolkit.Mvvm.Input;
using CropRecordsPCL;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace CropRecordsWPF;

/// <summary>
/// A relay command taken from the service provider (RelayCommand_Factory); its function is set
/// after it is made.
/// </summary>
public interface IRelayCommandDI<T> : IRelayCommand<T>
{
    void SetAction(Func<T, Task> func, Func<T, bool> canExecute);
}

/// <summary>
/// Exceptions of the function are logged as text through ILogger and swallowed, as
/// DelegateCommandWithTryCatchDI does. A null canExecute lets it always run.
/// </summary>
[SRDITransientAsInterfaces]
public class RelayCommandDI<T> : IRelayCommandDI<T>
{
    public RelayCommandDI(ILogger<RelayCommandDI<T>> logger)
    {
        _logger = logger;
    }

    public void SetAction(Func<T, Task> func, Func<T, bool> canExecute)
    {
        _func = func;
        _canExecute = canExecute;
    }

    public bool CanExecute(T parameter) => _canExecute == null || _canExecute(parameter);

    public bool CanExecute(object? parameter) => CanExecute(parameter is T value ? value : default);

    public async void Execute(T parameter)
    {
        try
        {
            await _func(parameter);
        }
        catch (Exception e)
        {
            _logger.LogError(e.ToString());
        }
    }

    public void Execute(object? parameter) => Execute(parameter is T value ? value : default);

    public event EventHandler? CanExecuteChanged;

    public void NotifyCanExecuteChanged()
    {
        CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    private readonly ILogger _logger;
    private Func<T, Task>? _func;
    private Func<T, bool>? _canExecute;
}
