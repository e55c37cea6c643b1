using CommunityToolkit.Mvvm.Input;
using NLog;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CropRecordsWPF;

/// <summary>
/// Command that hands its parameter, as T, to its function or action; any exception is logged
/// through NLog, as DelegateCommand does. It is an IRelayCommand&lt;T&gt;, the type of
/// UnLinkedComboBox.ItemSelectedCommand that the choose commands are bound to.
/// </summary>
public class RelayCommand<T> : IRelayCommand<T>
{
    public RelayCommand(Func<T, Task> func)
    {
        _func = func;
    }

    public RelayCommand(Action<T> action)
    {
        _action = action;
    }

    public void Execute(object? parameter) => Execute(parameter is T t ? t : default);

    public async void Execute(T value)
    {
        try
        {
            if (_func != null)
                await _func(value);

            if (_action != null)
                _action(value);
        }
        catch (Exception e)
        {
            Logger logger = LogManager.GetCurrentClassLogger();
            logger.Error(e);
        }
    }

    public event EventHandler? CanExecuteChanged;

    public bool CanExecute(object? parameter)
    {
        return true;
    }

    public bool CanExecute(T parameter) => true;

    public void RaiseCanExecuteChanged()
    {
        CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    public void NotifyCanExecuteChanged() => RaiseCanExecuteChanged();

    private readonly Func<T, Task>? _func;
    private readonly Action<T>? _action;
}
