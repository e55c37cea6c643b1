/*
 * Loads ElnoRex worker status from the server and turns it into display rows. SetApp does the
 * whole load: it takes a server connection from the device user and picks either the administrator
 * request for all workers or the request by ElnoRex name. It rates each worker through
 * ElnorexWorkerStatus_Manager, then publishes the rows and clears IsLoading. A failed request sets
 * FailedToLoad and leaves WorkersStatus unchanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models.ElnoRex;
using System.Threading.Tasks;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;

namespace DalbeZo.Views.ElnoRex.ElnoRexWorkerStatus;

[SRDITransient]
public class ElnoRexWorkerStatus_ViewModel : ViewModelBase {
    private ClientDeviceUser? _clientDeviceUser;
    private MELLAREXServerConnection? _serverConnection;
    private ObservableCollection<ElnoRexWorkerStatus_Row_ViewModel>? _elnoRexWorkerStatusRowViewModels;
    private bool _isLoading;
    private bool _isAdministratorMode;
    private string? _elnoRexName;
    private List<ElnoRexWorker>? _workersStatus;   
    
    public ElnoRexWorkerStatus_ViewModel(ClientDeviceUser clientDeviceUser) {
        _clientDeviceUser = clientDeviceUser;
        _elnoRexName = String.Empty;
    }

    /// <summary>
    /// Plain auto-property, set only by SetFailedToLoad; assigning it raises no change
    /// notification.
    /// </summary>
    public bool FailedToLoad { get; set; }

    public ObservableCollection<ElnoRexWorkerStatus_Row_ViewModel>? ElnoRexWorkerStatusRowViewModels {
        get => _elnoRexWorkerStatusRowViewModels;
        set => SetProperty(ref _elnoRexWorkerStatusRowViewModels, value);
    }

    public override Type WPFViewType() {
        return typeof(ElnoRexWorkerStatusView);
    }

    public bool IsLoading {
        get => _isLoading;
        set => SetProperty(ref _isLoading, value);
    }

    public bool IsAdministratorMode {
        get => _isAdministratorMode;
        set => SetProperty(ref _isAdministratorMode, value);
    }

    public bool ShowElnoRexName => !IsAdministratorMode;

    public string? ElnoRexName {
        get => _elnoRexName;
        set => SetProperty(ref _elnoRexName, value);
    }

    public List<ElnoRexWorker>? WorkersStatus {
        get => _workersStatus;
        set => SetProperty(ref _workersStatus, value);
    }

    public async Task SetApp(CropRecordsApp app, bool isAdministratorMode, string elnoRexName = "") {
        App = app;
        // The connection is taken again on every call and used by both fetch methods below.
        _serverConnection = _clientDeviceUser!.GetSRServerConnection();
        IsLoading = true;
        IsAdministratorMode = isAdministratorMode;
        // Writes the field directly, so no change notification is raised before the fetch reads
        // ElnoRexName.
        _elnoRexName = elnoRexName;
        HeaderText = $"ElnoRex Monitoring";
        // Only an administrator with no name gets all workers. Any other case asks by name, so a
        // non-administrator with an empty name still sends the by-name request with "".
        if (string.IsNullOrEmpty(ElnoRexName) && IsAdministratorMode) {
            await GetElnoRexWorkersStatus();
        }
        else {
            await GetElnoRexWorkersStatusByElnoRexName();
        }

        var rows = new ObservableCollection<ElnoRexWorkerStatus_Row_ViewModel>();
        // A failed first load leaves WorkersStatus null, giving no rows; a failed later call
        // rebuilds rows from the previous list.
        foreach (ElnoRexWorker worker in WorkersStatus ?? new List<ElnoRexWorker>()) {
            rows.Add(new ElnoRexWorkerStatus_Row_ViewModel {
                Worker = worker.Worker,
                ElnoRexWorkerStatus = ElnorexWorkerStatus_Manager.EvaluateWorkerStatus(worker),
                ItemsInQueue = worker.ItemsInQueue,
                ItemsPerMinute = worker.ItemsPerMinute
            });
        }

        // The collection is filled before being assigned, so bound views get one property change
        // for the whole set.
        ElnoRexWorkerStatusRowViewModels = rows;
        IsLoading = false;
    }

    private async Task GetElnoRexWorkersStatus() {
        var result = await AdminGetElnoRexWorkersRequest.AdminGetElnoRexWorkersStatus(_serverConnection!);

        // Covers both a null result and Success false.
        if (result is { Success: true })
            WorkersStatus = result.Data;
        else
            SetFailedToLoad();
    }

    private async Task GetElnoRexWorkersStatusByElnoRexName() {
        var result =
            await GetElnoRexWorkersStatusByElnoRexNameRequest.GetElnoRexWorkersStatusByElnoRexName(_serverConnection!,
                ElnoRexName!);
        if (result is { Success: true })
            WorkersStatus = result.Data;
        else
            SetFailedToLoad();
    }

    private void SetFailedToLoad() {
        FailedToLoad = true;
        IsLoading = false;
    }

    public override void Dispose() {
        // Rows are cleared before the base disposal runs.
        ViewModelBase_Manager.ClearObservableCollection(_elnoRexWorkerStatusRowViewModels);
        base.Dispose();
    }
}
