using NLog;
using System;
using System.Windows.Input;

namespace CropRecordsWPF;

/// <summary>
/// Command that hands its parameter, as T, to the action; any exception is logged through NLog,
/// as DelegateCommand does.
/// </summary>
public class RelayCommand<T> : ICommand
{
    public RelayCommand(Action<T> action)
    {
        _action = action;
    }

    public void Execute(object? parameter)
    {
        try
        {
            _action(parameter is T value ? value : default);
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

    private readonly Action<T> _action;
}
