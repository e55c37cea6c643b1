/*
 * Runs an async function as an always-enabled ICommand and shows any exception's message in an
 * "Error" message box.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace CropRecordsWPF;

public class DelegateCommandWithTryCatch2 : ICommand
{
    #region Constructors
    public DelegateCommandWithTryCatch2(Func<Task> command)
    {
        _command = command;
    }
    #endregion

    #region Methods
    public async void Execute(object? parameter)
    {
        try
        {
            // A synchronous throw from the delegate and a fault of its returned task both land in
            // the catch below.
            await _command();
        }
        catch (Exception e)
        {
            MessageBox.Show(e.Message, "Error");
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
    private readonly Func<Task>? _command;
    #endregion
}
