/*
 * Runs the admin farm search. SearchCommand and LoadData check the search text, and a non-blank
 * query starts a background request. Its continuation, on the UI synchronization context, replaces
 * FarmCompanies with sorted grower list view models that each hold a reference back to this view
 * model. Blank text clears the list and resets the empty-state prompt instead.
 */
using System.ComponentModel;
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.UserView.AdminSystemFarms;
[SRDITransient]
public class AdminFarmManagement_ViewModel : ViewModelBase
{
    private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;
    private MELLAREXServerConnection _serverConnection;

    private Boolean _hasSearched = false;
    private readonly IServiceProvider _serviceProvider;

    public AdminFarmManagement_ViewModel(
        CropRecordsClientDB.ClientDeviceUser clientDeviceUser,
        CropRecordsPCL.ServerConnection.MELLAREXServerConnection serverConnection,
        IServiceProvider serviceProvider
    )
    {
        _serviceProvider = serviceProvider;
        HeaderText = "System Farms";
        _clientDeviceUser = clientDeviceUser;
        _serverConnection = serverConnection;
    }

    public override Type WPFViewType()
    {
        return typeof(AdminFarmManagementWPF);
    }

    public string SearchString
    {
        get => _searchString;
        set
        {
            _searchString = value;
            OnPropertyChanged("SearchString");
        }
    }

    /// <summary>
    /// Shown while FarmCompanies is empty; it switches to "No farms found ..." as soon as a search
    /// starts, before any result arrives.
    /// </summary>
    public string EmptyStateText
    {
        get => _emptyStateText;
        set
        {
            _emptyStateText = value;
            OnPropertyChanged("EmptyStateText");
        }
    }

    public BindingList<AdminFarmManagement_GrowerList_ViewModel> FarmCompanies
    {  get { return _FarmCompanies; } set { _FarmCompanies = value; } }


    private string _searchString = "";
    private string _emptyStateText = "Search for Farms";
    private BindingList<AdminFarmManagement_GrowerList_ViewModel> _FarmCompanies = new BindingList<AdminFarmManagement_GrowerList_ViewModel>();

    public void SetApp(CropRecordsApp app)
    {
        App = app;
    }

    /// <summary>
    /// Clears the list and reruns the current search, so blank search text leaves the list empty.
    /// </summary>
    public void LoadData()
    {
        ClearFarms();
        SearchButtonPressed();
    }

    private void ClearFarms()
    {
        FarmCompanies.Clear();
    }

    /// <summary>
    /// A null or error result keeps the existing list. Otherwise the list is cleared and refilled,
    /// so when searches overlap, whichever finishes last decides what is shown. The continuation
    /// updates the bound list, so this must be called from the UI thread.
    /// </summary>
    public void GetFarms(String searchString)
    {
        FarmManagementGetFarmCompaniesResultDTO result = null;
        Task.Run(async () =>
        {
            result = await FarmManagementGetFarmCompaniesRequest.FarmManagementGetFarmCompanies(_serverConnection, searchString);
        }).ContinueWith(t =>
        {
            if (result == null)
            {
                return;
            }

            if (result.Errors == true)
            {
                return;
            }

            FarmCompanies.Clear();

            
            var companies = new List<AdminFarmManagement_GrowerList_ViewModel>();
            foreach (var companyResultDTO in result.Companies)
            {
                var growerVm = _serviceProvider.GetRequiredService<AdminFarmManagement_GrowerList_ViewModel>();
                growerVm.SetGrower(this, _clientDeviceUser, companyResultDTO.CompanyName, companyResultDTO.CompanyID);
                growerVm.TabbedView = TabbedView;
                companies.Add(growerVm);
            }

            // Sorted with the grower view model's default comparison, so the bound list receives
            // the entries already in order.
            companies.Sort();
            foreach (var growerVm in companies)
            {
                FarmCompanies.Add(growerVm);
            }

            
        }, TaskScheduler.FromCurrentSynchronizationContext());
    }

    public ICommand SearchCommand
    {
        get { return new DelegateCommand(() => SearchButtonPressed()); }
    }

    private void SearchButtonPressed()
    {
        // Whitespace-only text counts as blank.
        if (String.IsNullOrWhiteSpace(SearchString))
        {
            _hasSearched = false;
            EmptyStateText = "Search for Farms";
            ClearFarms();
            return;
        }

        _hasSearched = true;
        EmptyStateText = "No farms found ...";
        GetFarms(SearchString);
    }

    public override void Dispose()
    {
        var growerSearch = FarmCompanies;
        // Guards against FarmCompanies having been set to null through its public setter.
        if (growerSearch != null)
        {
            ViewModelBase_Manager.ClearBindingList(growerSearch);
        }
        base.Dispose();
    }
}
