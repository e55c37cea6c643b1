/*
 * A command built by the service container, which injects its logger. The function to run is
 * assigned afterwards through SetFunc, which must happen before Execute. Failures are logged as
 * errors with their full text, and CanExecute always returns true.
 */
using CropRecordsPCL;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CropRecordsWPF;

[SRDITransient]
public class DelegateCommandWithTryCatchDI : ICommand
{
    #region Constructors
    public DelegateCommandWithTryCatchDI(ILogger<DelegateCommandWithTryCatchDI> logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// This is kept out of the constructor because the container creates the instance.
    /// DelegateCommand_Factory calls it right after resolving.
    /// </summary>
    public void SetFunc(Func<Task> func)
    {
        _func = func;
    }
    #endregion

    #region Methods
    public async void Execute(object? parameter)
    {
        try
        {
            await _func();
        }
        catch (Exception e)
        {
            _logger.LogError(e.ToString());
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
    #endregion

    #region Fields

    private readonly ILogger _logger;

    private Func<Task>? _func;
    #endregion
}
