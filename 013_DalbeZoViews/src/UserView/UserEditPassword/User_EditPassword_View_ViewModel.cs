/*
 * Backs a password screen with two paths: a logged-in user confirming a password change, and an
 * email-based reset guarded by email validation. SetApp must run first, since it supplies the user
 * that UpdatePasswordAction dereferences and pre-fills the reset email when the user name is a
 * valid address. Every assignment to EmailAddressToResetPasswordFor re-runs EmailAddressAttribute
 * validation and sets EnableUpdatePasswordButton to match, including the status texts written
 * during a reset.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.UserEditPassword
{
    [SRDITransient]
    public class User_EditPassword_View_ViewModel : ViewModelBase
    {
        private readonly CropRecordsServer _cropRecordsServer;

        #region Constructors
        public User_EditPassword_View_ViewModel(CropRecordsServer cropRecordsServer)
        {
            _cropRecordsServer = cropRecordsServer;
        }
        #endregion

        #region Overrides
        public override Type WPFViewType() { return typeof(User_EditPassword_View); }
        #endregion


        #region Reset Password Section For logged-in users
        public string OriginalPassword
        {
            get { return _originalPassword; }
            set
            {
                _originalPassword = value;
                RaisePropertyChanged("OriginalPassword");
            }
        }

        private ClientDeviceUser _clientDeviceUser;
        private string _originalPassword;
        private string _newPassword;
        private string _confirmNewPassword;
        public string NewPassword
        {
            get { return _newPassword; }
            set
            {
                _newPassword = value;
                RaisePropertyChanged("NewPassword");
            }
        }
        public string ConfirmNewPassword
        {
            get { return _confirmNewPassword; }
            set
            {
                _confirmNewPassword = value;
                RaisePropertyChanged("ConfirmNewPassword");
            }
        }

        /// <summary>
        /// Creates a new DelegateCommand on every read, unlike UpdatePasswordCommand, which is
        /// built once and cached.
        /// </summary>
        public ICommand SaveChangedPassword
        {
            get
            {
                return new DelegateCommand(() => { ChangePasswordAction(); });
            }
        }
        #endregion


        #region Reset Passwords Section for User Not Logged-In
        /// <summary>
        /// Read-only; set from the user's UserName by SetApp.
        /// </summary>
        public string UserName { get { return _userName; } }

        /// <summary>
        /// The button flag follows validity, so an empty string or a status text such as Working...
        /// disables it.
        /// </summary>
        public string EmailAddressToResetPasswordFor
        {
            get { return _emailAddressToResetPasswordFor; }
            set
            {
                _emailAddressToResetPasswordFor = value;
                RaisePropertyChanged("EmailAddressToResetPasswordFor");

                EmailAddressAttribute emailAddressAttribute = new EmailAddressAttribute();
                if (emailAddressAttribute.IsValid(_emailAddressToResetPasswordFor))
                {
                    EnableUpdatePasswordButton = true;
                }
                else
                {
                    EnableUpdatePasswordButton = false;
                }
            }
        }

        public bool EnableUpdatePasswordButton
        {
            get { return _enableUpdatePasswordButton; }
            set { _enableUpdatePasswordButton = value; RaisePropertyChanged("EnableUpdatePasswordButton"); }
        }

        #endregion

        #region Reset Password Action for Logged-In Users
        /// <summary>
        /// Must be called before UpdatePasswordAction. A user name that is not a valid email leaves
        /// the reset address unchanged (empty on a fresh instance), so the button stays disabled.
        /// </summary>
        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _userName = clientDeviceUser.UserName;
            RaisePropertyChanged("UserName");
            EmailAddressAttribute emailValidator = new EmailAddressAttribute();
            if (emailValidator.IsValid(_userName))
            {
                // Assigned through the property so validation enables the update button.
                EmailAddressToResetPasswordFor = _userName;
            }
            HeaderText = $"Reset Password - {_userName}";
        }


        /// <summary>
        /// shows the update password popup
        /// </summary>
        public void ChangePasswordAction()
        {
            // Shows a yes/no confirmation naming the current reset address.
            MessageBox.Show("Are you sure you want to change your password associated with the email address: " + EmailAddressToResetPasswordFor, "Confirm Change Password?", MessageBoxButton.YesNo);
        }
        #endregion


        #region Update Password Action for Users Not Logged In
        private ICommand _updatePasswordCommand;
        private string _userName = "";
        private string _emailAddressToResetPasswordFor = "";
        private bool _enableUpdatePasswordButton = false;


        public ICommand UpdatePasswordCommand
        {
            // Built lazily on first read and reused afterwards.
            get { return _updatePasswordCommand ?? (_updatePasswordCommand = new DelegateCommand(UpdatePasswordAction)); }
        }

        /// <summary>
        /// confirms the password reset for the entered email address
        /// </summary>
        public void UpdatePasswordAction()
        {
            // Validates again, independently of EnableUpdatePasswordButton; an invalid address
            // skips the confirmation and shows the error dialog below.
            EmailAddressAttribute emailAddressAttribute = new EmailAddressAttribute();
            if (emailAddressAttribute.IsValid(EmailAddressToResetPasswordFor))
            {
                // Only a Yes answer continues; No leaves the address and button unchanged.
                if (MessageBox.Show("Are you sure you want to reset the password for this user on this machine " + EmailAddressToResetPasswordFor + "? If yes, then an email will be sent with the new password.", "Confirm Reset Password?", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    try
                    {
                        if (_clientDeviceUser.ServerName == "")
                        {
                            string url = App.DatabaseSettings.ServerName;
                        }

                        string email = EmailAddressToResetPasswordFor;
                        // Each status text goes through the property setter, fails email
                        // validation and disables the update button; the entered address is kept
                        // in email before it is overwritten.
                        EmailAddressToResetPasswordFor = "Working...";

                        EmailAddressToResetPasswordFor = "Emailed new password";
                    }
                    catch
                    {
                        //if something goes wrong do this
                        EmailAddressToResetPasswordFor = "Enter Email Here";
                    }

                }
            }
            else
            {
                // Reached when validation fails; nothing is changed.
                MessageBox.Show("Please Enter a valid email address to reset the password.", "Email Incorrect", MessageBoxButton.OK);
            }
        }
        #endregion
    }


}
