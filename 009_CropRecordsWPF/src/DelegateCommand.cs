/*
 * Wraps either an async function or a synchronous action as an ICommand for binding. Execute runs
 * whichever delegate the constructor stored and logs any exception through NLog, so nothing
 * escapes the async void method. CanExecute asks the optional predicate. RaiseCanExecuteChanged
 * lets callers tell bound controls to ask again.
 */
using NLog;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CropRecordsWPF;

public class DelegateCommand : ICommand
{
    #region Constructors
    public DelegateCommand(Func<Task> func)
    {
        _func = func;
    }

    public DelegateCommand(Action action)
    {
        _action = action;
    }

    /// <summary>
    /// With a canExecute, CanExecute asks it; a null canExecute always allows.
    /// </summary>
    public DelegateCommand(Action action, Func<bool> canExecute)
    {
        _action = action;
        _canExecute = canExecute;
    }
    #endregion

    #region Methods

    /// <summary>
    /// async void means no caller can await or observe completion, so the catch below is the only
    /// place failures surface.
    /// </summary>
    public async void Execute(object? parameter)
    {
        try
        {
            if (_func != null)
                await _func();

            if (_action != null)
                _action();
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
        // Both single-argument constructors leave _canExecute null, so those commands are always
        // enabled.
        return _canExecute?.Invoke() ?? true;
    }

    public void RaiseCanExecuteChanged()
    {
        CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
    #endregion

    #region Fields
    private readonly Func<Task>? _func;
    private readonly Action? _action;
    private readonly Func<bool>? _canExecute;
    #endregion
}
