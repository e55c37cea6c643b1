/*
 * Drives a reset-password dialog for one user. SetData records the parent user view model, copies
 * its user name and generates a random ten-character password. The regenerate command replaces
 * that password. The set command passes the current password to the parent's SetPassword and
 * closes the window, and Cancel closes it without calling the parent.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using System.Security;

namespace DalbeZo.Views.UserView.AdminUserManagement;

[CropRecordsPCL.SRDITransient]
public class AdminUserManagement_ResetPassword_ViewModel : ViewModelBase
{
    /// <summary>
    /// Null until SetData runs, so SetData must be called before the set command is used.
    /// </summary>
    private AdminUserManagement_User_ViewModel? _parentViewModel;
    private string _password1 = "";
    public string Password1
    {
        get { return _password1; }
        // Raises a notification so the bound field shows each newly generated password.
        set { _password1 = value; OnPropertyChanged("Password1"); }
    }
    private string _userName1 = "";
    public string UserName1
    {
        get { return _userName1; }
        set { _userName1 = value; OnPropertyChanged("UserName1"); }
    }
    public void SetData(AdminUserManagement_User_ViewModel parentViewModel)
    {
        _parentViewModel = parentViewModel;
        // The parent's user name is copied once here and is not updated if the parent changes
        // later.
        this.UserName1 = parentViewModel.UserName;
        GetNewPassword();
    }
    /// <summary>
    /// Set password command.
    /// </summary>
    public ICommand SetPasswordCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                // Passes whatever Password1 holds at click time. Throws NullReferenceException if
                // SetData was never called.
                _parentViewModel!.SetPassword(Password1);
                this.CloseParentWindow();
            });
        }
    }

    /// <summary>
    /// Cancel command.
    /// </summary>
    public ICommand CancelCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                this.CloseParentWindow();
            });
        }
    }
    private void GetNewPassword()
    {
        // Asks the helper for a ten-character password and assigns it through the setter, so the
        // view refreshes.
        this.Password1 = CropRecordsPCL.Helper.Password_Helper.GenerateRandomPassword(10);
    }
    /// <summary>
    /// Reset the password command.
    /// </summary>
    public ICommand RegeneratePasswordCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                // Each click replaces the shown password with a newly generated one.
                GetNewPassword();
            });
        }
    }
    public ICommand SetPasswordAndSendEmailCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                this.CloseParentWindow();
            });
        }
    }
}
