/*
 * Loads and holds the Sentinel download request history for one field so the diagnostics view can
 * bind to it. SetApp stores the farm and field IDs and names, updates the header, raises change
 * notifications for both names and starts a load without awaiting it. The load asks the server
 * connection for the history and refills DownloadRequests, and any exception is reported in an
 * error message box.
 */
using System.ComponentModel;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;

namespace DalbeZo.Views.Sentinel;

[SRDITransient]
public class FieldSentinelImageryDiagnostics_ViewModel : ViewModelBase
{
    private readonly MELLAREXServerConnection _serverConnection;
    private Guid _farmID;
    private Guid _fieldID;
    
    private string _farmName = "";
    private string _fieldName = "";

    public string FarmName
    {
        get => _farmName;
        set
        {
            _farmName = value;
            RaisePropertyChanged("FarmName");
        }
    }

    public string FieldName
    {
        get => _fieldName;
        set
        {
            _fieldName = value;
            RaisePropertyChanged("FieldName");
        }
    }
    
    /// <summary>
    /// The contents are replaced in place rather than the list being reassigned, so bindings to
    /// this same instance see the new entries.
    /// </summary>
    public BindingList<FieldSentinelDownloadRequestHistoryItemDTO> DownloadRequests { get; set; } = new();

    public override Type WPFViewType() => typeof(FieldSentinelImageryDiagnostics_View);

    public FieldSentinelImageryDiagnostics_ViewModel(
        CropRecordsApp app,
        MELLAREXServerConnection serverConnection)
    {
        App = app;
        _serverConnection = serverConnection;
        HeaderText = "Sentinel Diagnostics";
    }

    public void SetApp(Guid farmID, string farmName, Guid fieldID, string fieldName)
    {
        _farmID = farmID;
        _fieldID = fieldID;
        HeaderText = $"Sentinel Diagnostics - {fieldName}";
        _farmName = farmName;
        _fieldName = fieldName;
        
        RaisePropertyChanged("FarmName");
        RaisePropertyChanged("FieldName");

        // The load is fire-and-forget: SetApp returns before the data arrives, and failures show
        // up only through the message box in LoadDataAsync.
        _ = LoadDataAsync();
    }

    private async Task LoadDataAsync()
    {
        try
        {
            var result = await GetFieldSentinelDownloadRequestHistoryRequest.GetFieldSentinelDownloadRequestHistory(
                _serverConnection,
                _farmID,
                _fieldID);

            // A null result or null Requests leaves the list as it was; otherwise clearing first
            // keeps a repeated load from duplicating entries.
            if (result?.Requests != null)
            {
                DownloadRequests.Clear();
                foreach (var request in result.Requests)
                {
                    DownloadRequests.Add(request);
                }
            }
        }
        catch (Exception ex)
        {
            System.Windows.MessageBox.Show($"Error loading diagnostics: {ex.Message}", "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
        }
    }
}
