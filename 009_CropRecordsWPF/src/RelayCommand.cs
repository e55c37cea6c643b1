using NLog;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CropRecordsWPF;

/// <summary>
/// Command that hands its parameter, as T, to its function or action; any exception is logged
/// through NLog, as DelegateCommand does.
/// </summary>
public class RelayCommand<T> : ICommand
{
    public RelayCommand(Func<T, Task> func)
    {
        _func = func;
    }

    public RelayCommand(Action<T> action)
    {
        _action = action;
    }

    public async void Execute(object? parameter)
    {
        try
        {
            T value = parameter is T t ? t : default;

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

    public void RaiseCanExecuteChanged()
    {
        CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    private readonly Func<T, Task>? _func;
    private readonly Action<T>? _action;
}
