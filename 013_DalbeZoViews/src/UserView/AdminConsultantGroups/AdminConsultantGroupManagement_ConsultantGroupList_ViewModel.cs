/*
 * Represents one company in the consultant group list, holding its ID and name and opening that
 * company's consultant group tab on request. SetCompany fills the row after injection.
 * NavigateCommand then passes the stored company ID and the inherited TabbedView to the injected
 * tab navigator, so SetCompany must run first or the navigator receives Guid.Empty. Rows sort by
 * company name through CompareTo.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using DalbeZo.Views.MainWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;

namespace DalbeZo.Views.UserView.AdminConsultantGroups;
[SRDITransient]
public class AdminConsultantGroupManagement_ConsultantGroupList_ViewModel
    :ViewModelBase, IComparable<AdminConsultantGroupManagement_ConsultantGroupList_ViewModel>
{
    private AdminConsultantGroupManagement_ConsultantGroup_TabNavigator _adminConsultantGroupManagementConsultantGroupTabNavigator;
    private string _companyName = "";
    private Guid _CompanyID = Guid.Empty;
    private ClientDeviceUser _clientDeviceUser;

    public AdminConsultantGroupManagement_ConsultantGroupList_ViewModel(
        AdminConsultantGroupManagement_ConsultantGroup_TabNavigator adminConsultantGroupManagementConsultantGroupTabNavigator)
    {
        _adminConsultantGroupManagementConsultantGroupTabNavigator = adminConsultantGroupManagementConsultantGroupTabNavigator;
    }

    public string CompanyName
    {
        get { return _companyName; }
        set { _companyName = value;
            RaisePropertyChanged(nameof(CompanyName));}
    }

    public Guid CompanyID
    {
        get { return _CompanyID; }
        set { _CompanyID = value;
            RaisePropertyChanged(nameof(CompanyID));
        }
    }
    /// <summary>
    /// Assigns through the public setters so each change raises PropertyChanged for bound controls.
    /// </summary>
    public void SetCompany(ClientDeviceUser clientDeviceUser, Guid companyID, string companyName)
    {
        _clientDeviceUser = clientDeviceUser;
        CompanyID = companyID;
        CompanyName = companyName;
    }
    /// <summary>
    /// Culture-sensitive comparison of the two company names, so a list of rows sorts
    /// alphabetically, e.g. "Alpha" before "Beta".
    /// </summary>
    public int CompareTo(AdminConsultantGroupManagement_ConsultantGroupList_ViewModel? item2)
    {
        return _companyName.CompareTo(item2.CompanyName);
    }
    private ICommand? navigateCommand;
    public ICommand NavigateCommand
    {
        get
        {
            // Built on first read and cached, so every binding shares one command instance.
            return navigateCommand ?? (navigateCommand = new DelegateCommand(async () =>
            {
                await NavigateButtonPressed();
            }));
        }
    }
    private async Task NavigateButtonPressed()
    {
        await _adminConsultantGroupManagementConsultantGroupTabNavigator.DisplayAdminConsultantGroupManagement_ConsultantGroup(TabbedView, _CompanyID);
    }
}
