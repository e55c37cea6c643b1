/*
 * View model for the password-reset screen. WPFViewType links it to User_EditPassword2_View, the
 * constructor keeps the injected device user, and SetApp only sets the header text.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System;

namespace DalbeZo.Views.UserView.UserEditPassword;

[SRDITransient]
public class User_EditPassword2_View_ViewModel : ViewModelBase
{
    private ClientDeviceUser _clientDeviceUser;
    public override Type WPFViewType()
        {
            return typeof(User_EditPassword2_View);
        }

    public User_EditPassword2_View_ViewModel(ClientDeviceUser clientDeviceUser)
    {
        _clientDeviceUser = clientDeviceUser;
    }

    public void SetApp(CropRecordsApp app)
    {
        
        HeaderText = "Reset Password";
    }
}
