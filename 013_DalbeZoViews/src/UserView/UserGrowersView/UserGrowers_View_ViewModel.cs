/*
 * Shows the signed-in user's own company and the growers linked to that user. SetApp must be
 * called first. It takes the company from the device user's contact, loads its name and sync
 * folder names without saving, and rebuilds the grower rows. Each grower row is a view model
 * resolved from the service provider and filled by SetGrower. Once the company is loaded, the
 * three company setters save straight to the company entity.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.UserGrowersView;

[SRDITransient]
public class UserGrowers_View_ViewModel : ViewModelBase
{
    private readonly IServiceProvider serviceProvider;

    /// <summary>
    /// The strings start empty so the bound fields show "" until SetApp loads the company.
    /// </summary>
    public UserGrowers_View_ViewModel(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
    {
        this.serviceProvider = serviceProvider;
        _clientDeviceUser = clientDeviceUser;
        
        GrowerViewModels = new BindingList<UserGrowers_View_Row_ViewModel>();

        _companyName = "";
        _companyFileSyncRootDirectoryName = "";
        _companyFileSyncDirectoryName = "";
    }

    public BindingList<UserGrowers_View_Row_ViewModel> GrowerViewModels { get; set; }

    public override Type WPFViewType()
    {
        return typeof(UserGrowers_View);
    }
        
    /// <summary>
    /// Null until SetApp runs; while it is null, the company setters only update the field and
    /// notify.
    /// </summary>
    private Company? _company;
    private readonly ClientDeviceUser _clientDeviceUser;

    private string _companyName;
    private string _companyFileSyncRootDirectoryName;
    private string _companyFileSyncDirectoryName;

    public string CompanyName
    {
        get { return _companyName; }
        // Unlike the row view models, this setter compares against the in-memory company without
        // reloading it first. It saves only when the value differs.
        set
        {
            _companyName = value;
            RaisePropertyChanged("CompanyName");
            if (_company == null) return;
            if (_company.CompanyName == _companyName) return;
            _company.CompanyName = _companyName;
            _company.Save();
        }
    }

    public string CompanyFileSyncRootDirectoryName
    {
        get { return _companyFileSyncRootDirectoryName; }
        set
        {
            // The stored and displayed value is the sanitized one, so the text box can differ from
            // what was typed.
            _companyFileSyncRootDirectoryName = FilePaths_Helper.RemoveInvalidCharactersFromFileSyncDirectoryName(value);
            RaisePropertyChanged("CompanyFileSyncRootDirectoryName");
            if (_company == null) return;
            if (_company.FileSyncRootDirectoryName == _companyFileSyncRootDirectoryName) return;
            _company.FileSyncRootDirectoryName = _companyFileSyncRootDirectoryName;
            _company.Save();
        }
    }

    public string CompanyFileSyncDirectoryName
    {
        get { return _companyFileSyncDirectoryName; }
        set
        {
            _companyFileSyncDirectoryName = FilePaths_Helper.RemoveInvalidCharactersFromFileSyncDirectoryName(value);
            RaisePropertyChanged("CompanyFileSyncDirectoryName");
            if (_company == null) return;
            if (_company.FileSyncDirectoryName == _companyFileSyncDirectoryName) return;
            _company.FileSyncDirectoryName = _companyFileSyncDirectoryName;
            _company.Save();
        }
    }

    /// <summary>
    /// The backing fields are assigned directly so that loading does not trigger the setters'
    /// saves. The change notifications are then raised by hand, and only after that are the grower
    /// rows built.
    /// </summary>
    public void SetApp(CropRecordsApp app)
    {
        App = app;
        HeaderText = "Growers";
        _company = _clientDeviceUser.Contact.Company;
        _companyName = _company.CompanyName;
        _companyFileSyncRootDirectoryName = _company.FileSyncRootDirectoryName;
        _companyFileSyncDirectoryName = _company.FileSyncDirectoryName;
        RaisePropertyChanged("CompanyName");
        RaisePropertyChanged("CompanyFileSyncRootDirectoryName");
        RaisePropertyChanged("CompanyFileSyncDirectoryName");
        
        GetGrowers();
    }

    private void GetGrowers()
    {
        // Clearing first keeps repeated calls from duplicating rows.
        ViewModelBase_Manager.ClearBindingList(GrowerViewModels);
        
        // The owners of the user's subscribed or new farms, reached through the user's live farm
        // contacts.
        var growerICloses = ClientDeviceUserManager.Growers(_clientDeviceUser, true, false);

        foreach (Company grower in growerICloses)
        {
            // Each grower gets its own row instance from the container; SetGrower fills it and
            // builds its farm rows.
            UserGrowers_View_Row_ViewModel vm = serviceProvider.GetRequiredService<UserGrowers_View_Row_ViewModel>();
            vm.SetGrower(App, grower: grower, _clientDeviceUser);
            GrowerViewModels.Add(vm);
        }
    }
        
    private ICommand? addCommand;
    public ICommand AddCommand
    {
        get
        {
            // The command is created on the first read, and the same instance is returned on every
            // later read.
            return addCommand ??= new DelegateCommand(AddAction);
        }
    }

    public void AddAction()
    {
    }

    public override void Dispose()
    {
        // Clears the grower rows on disposal, just as each row view model clears its own farm
        // list.
        ViewModelBase_Manager.ClearBindingList(GrowerViewModels);
        base.Dispose();
    }

}
