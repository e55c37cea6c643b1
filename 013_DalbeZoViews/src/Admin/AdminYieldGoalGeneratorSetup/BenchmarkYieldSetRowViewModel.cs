/*
 * Holds one benchmark yield set as a bindable row and offers edit and delete commands for it.
 * SetData must run before either command, because it supplies the user, the server connection, the
 * tabbed view and the original properties object. The edit tab is handed OnUpdate, and a
 * successful delete invokes it, so the owning list reloads.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.Admin.AdminYpp.AdminYppYieldGoalGenerator.DeleteBenchmarkYieldSet;
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYieldSets;
using CropRecordsPCL.ServerConnection.Admin.AdminYpp.AdminYppYieldGoalGenerator.GetBenchmarkYieldSets;
using CropRecordsWPF;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DalbeZo.Views.Admin.AdminYieldGoalGeneratorSetup;

[SRDITransient]
public class BenchmarkYieldSetRowViewModel : ViewModelBase
{
    private AdminBenchmarkYieldSetTabNavigator _adminBenchmarkYieldSetTabNavigator;
    private ClientDeviceUser _clientDeviceUser;
    private MELLAREXServerConnection _serverConnection;

    // keep for update
    private IBenchmarkYieldSetProperties _benchmarkYieldSetProperties;

    /// <summary>
    /// Set by the owning list; it may be null, which Delete checks before invoking it.
    /// </summary>
    public Func<Task> OnUpdate { get; set; }

    private bool _active;
    private DateTime _dateFrom;
    private DateTime _dateTo;
    private string _description;
    private string _region;

    public string Description
    {
        get => _description;
        set => SetProperty(ref _description, value);
    }

    public DateTime DateFrom
    {
        get => _dateFrom;
        set => SetProperty(ref _dateFrom, value);
    }

    public DateTime DateTo
    {
        get => _dateTo;
        set => SetProperty(ref _dateTo, value);
    }

    public string Region
    {
        get => _region;
        set => SetProperty(ref _region, value);
    }

    public bool Active
    {
        get => _active;
        set => SetProperty(ref _active, value);
    }

    public override Type WPFViewType()
    {
        return typeof(BenchmarkYieldSetRowView);
    }

    public BenchmarkYieldSetRowViewModel(AdminBenchmarkYieldSetTabNavigator adminBenchmarkYieldSetTabNavigator)
    {
        _adminBenchmarkYieldSetTabNavigator = adminBenchmarkYieldSetTabNavigator;
        Loading = false;
    }

    public void SetData(ClientDeviceUser clientDeviceUser, TabbedView_ViewModel tabbedView, IBenchmarkYieldSetProperties properties)
    {
        TabbedView = tabbedView;
        _clientDeviceUser = clientDeviceUser;
        _serverConnection = clientDeviceUser.GetSRServerConnection();
        _benchmarkYieldSetProperties = properties;
        // The backing fields are assigned directly, so this call raises no property-change
        // notifications.
        _description = properties.Description;
        // The stored DateTo and DateFrom values are passed to the DateTime constructor that takes
        // a tick count.
        _dateTo = new DateTime(properties.DateTo);
        _dateFrom = new DateTime(properties.DateFrom);
        _region = properties.Region;
        _active = properties.Active;
    }



    private ICommand? _editSetCommand;
    public ICommand EditSetCommand
    {
        get
        {
            // Edit passes the original properties object and OnUpdate, so the edit tab works on
            // this same set and can refresh the list.
            return _editSetCommand ??= new DelegateCommand(async () =>
            {
               await _adminBenchmarkYieldSetTabNavigator.DisplayBenchmarkYieldSetEdit(TabbedView, _clientDeviceUser, _benchmarkYieldSetProperties, OnUpdate);
            });
        }
    }

    private ICommand? _deleteSetCommand;

    public ICommand DeleteSetCommand
    {
        get
        {
            return _deleteSetCommand ??= new DelegateCommand(Delete);
        }
    }

    private async Task Delete()
    {
        // Loading acts as a re-entry guard: a second click while a delete is in flight is ignored.
        if (Loading)
            return;

        try
        {
            Loading = true;
            AdminBenchmarkYieldSetDeleteResultDto result = await AdminYppDeleteBenchmarkYieldSetRequest.AdminYppDeleteBenchmarkYieldSets(_serverConnection, _benchmarkYieldSetProperties);

            // The list is refreshed only after the server reports success; a null or failed result
            // leaves the row in place.
            if (result != null && result.Success)
                if (OnUpdate != null)
                    await OnUpdate();
        }
        finally
        {
            // The finally block clears Loading even if the request or OnUpdate throws, so the
            // delete can be tried again.
            Loading = false;
        }
    }


}
