/*
 * Lists benchmark yield sets fetched from the server as row view models, and lets an admin open a
 * tab to create a new set. SetApp assigns the app, fills the list, then ends the loading state.
 * Each row and the new-set tab receive BindDataAsync as their callback, so a change made through
 * either one reloads the whole list from the server.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.Admin.AdminYpp.AdminYppYieldGoalGenerator.GetBenchmarkYieldSets;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DalbeZo.Views.Admin.AdminYieldGoalGeneratorSetup;

public partial class AdminYieldGoalGeneratorSetupView
{
    public AdminYieldGoalGeneratorSetupView()
    {
        InitializeComponent();

        Wpf.Ui.Appearance.ApplicationThemeManager.Apply(this);
    }
}


[SRDITransient]
public class AdminYieldGoalGeneratorSetupViewModel : ViewModelBase
{
    private AdminBenchmarkYieldSetTabNavigator _adminBenchmarkYieldSetTabNavigator;
    private readonly ClientDeviceUser _clientDeviceUser;
    private readonly MELLAREXServerConnection _serverConnection;
    private readonly IServiceProvider _serviceProvider;

    public ObservableCollection<BenchmarkYieldSetRowViewModel> BenchmarkYieldSetViewModels
    {
        get => _benchmarkYieldSetViewModels;
        set => SetProperty(ref _benchmarkYieldSetViewModels, value);
    }

    public override Type WPFViewType()
    {
        return typeof(AdminYieldGoalGeneratorSetupView);
    }

    private ObservableCollection<BenchmarkYieldSetRowViewModel> _benchmarkYieldSetViewModels = new();

    public AdminYieldGoalGeneratorSetupViewModel(ClientDeviceUser clientDeviceUser
        , MELLAREXServerConnection serverConnection
        , AdminBenchmarkYieldSetTabNavigator adminBenchmarkYieldSetTabNavigator
        , IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
        _adminBenchmarkYieldSetTabNavigator = adminBenchmarkYieldSetTabNavigator;
        HeaderText = "Admin Yield Goal Editor";
        _clientDeviceUser = clientDeviceUser;
        _serverConnection = serverConnection;
    }

    public async Task SetApp(CropRecordsApp app)
    {
        App = app;
        await BindDataAsync();
        // FinishLoading still runs after a null or unsuccessful result, because BindDataAsync
        // returns normally in that case rather than throwing.
        FinishLoading();
    }

    private async Task BindDataAsync()
    {
        // Clearing first means a failed or empty response leaves no stale rows, and every reload
        // rebuilds the list from scratch.
        _benchmarkYieldSetViewModels.Clear();
        AdminBenchmarkYieldSetResultDto result = await AdminYppGetBenchmarkYieldSetRequest.AdminYppGetBenchmarkYieldSets(_serverConnection);

        if (result == null || !result.Success)
            return;

        foreach (var yieldSetDto in result.BenchmarkYieldSets)
        {
            // Each set gets its own transient row view model, and the row receives whatever
            // TabbedView holds at this moment.
            var vm = _serviceProvider.GetRequiredService<BenchmarkYieldSetRowViewModel>();
            vm.SetData(_clientDeviceUser, TabbedView, yieldSetDto);

            // Pointing the row back at this method lets an edit or delete from that row refresh
            // the full list.
            vm.OnUpdate = BindDataAsync;
            _benchmarkYieldSetViewModels.Add(vm);
        }
    }



    private ICommand? _addBenchmarkYieldSet;

    public ICommand AddBenchmarkYieldSet
    {
        get
        {
            // Created on first read and then reused; the new-set tab is given BindDataAsync so it
            // can trigger a refresh of this list.
            return _addBenchmarkYieldSet ??= new DelegateCommand(() =>
            {
                _adminBenchmarkYieldSetTabNavigator.DisplayBenchmarkYieldSetNew(TabbedView, _clientDeviceUser, BindDataAsync);
            });
        }
    }

}
