/*
 * Row view model for one grower company in the admin farm list. SetGrower fills its name and ID,
 * and CompareTo orders rows by company name. NavigateCommand asks the injected grower tab
 * navigator to open that company's tab.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL;
using CropRecordsWPF;
using System;


namespace DalbeZo.Views.UserView.AdminSystemFarms;

[SRDITransient]
public class AdminFarmManagement_GrowerList_ViewModel : ViewModelBase, IComparable<AdminFarmManagement_GrowerList_ViewModel>
{
    private readonly AdminSystemGrower_TabNavigator _adminSystemGrowerTabNavigator;
    private AdminFarmManagement_ViewModel _parentViewModel;

    private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;

    private string _companyName = "";
    public string CompanyName
    {
        get { return _companyName; }
        set
        {
            _companyName = value;
            OnPropertyChanged("CompanyName");
        }
    }

    private Guid _companyId = Guid.Empty;

    public Guid CompanyID
    {
        get { return _companyId; }
        set
        {
            _companyId = value;
            OnPropertyChanged("CompanyID");
        }
    }

    public AdminFarmManagement_GrowerList_ViewModel(AdminSystemGrower_TabNavigator adminSystemGrowerTabNavigator)
    {
        _adminSystemGrowerTabNavigator = adminSystemGrowerTabNavigator;
    }

    /// <summary>
    /// Sets the display properties through their setters, so bound views are notified; the parent
    /// and device-user references are only stored here.
    /// </summary>
    public void SetGrower(AdminFarmManagement_ViewModel parentViewModel, CropRecordsClientDB.ClientDeviceUser clientDeviceUser, string companyName, Guid companyID)
    {
        _parentViewModel = parentViewModel;
        _clientDeviceUser = clientDeviceUser;
        this.CompanyName = companyName;
        this.CompanyID = companyID;
    }

    /// <summary>
    /// Uses string.CompareTo, a culture-sensitive comparison under the current culture, so sorting
    /// a list of rows orders them alphabetically by company name.
    /// </summary>
    public int CompareTo(AdminFarmManagement_GrowerList_ViewModel? item2)
    {
        return this._companyName.CompareTo(item2.CompanyName);
    }


    public System.Windows.Input.ICommand NavigateCommand
    {
        get
        {
            // A new command object is built on every read of the property; it reads CompanyID when
            // executed, not when created.
            return new DelegateCommand(() =>
            {
                _adminSystemGrowerTabNavigator.DisplayAdminSystemGrower(this.TabbedView, this.CompanyID);

            });
        }

    }
}
