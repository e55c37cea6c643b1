/*
 * Shows the full details of one map generation request, fetched from the server by its ID.
 * LoadData starts the fetch on a thread pool task. A continuation on the caller's synchronization
 * context then copies the result into bindable properties. It formats tick counts as yyyy-MM-dd
 * HH:mm:ss text and pretty-prints the log as JSON.
 */
using CropRecordsWPF;

using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;

namespace DalbeZo.Views.QualeVex;

[SRDITransient]
public class QualeVexMapGenerationRequestDetails_ViewModel : ViewModelBase
{
    private readonly IClientDeviceUser _clientDeviceUser;
    private readonly MELLAREXServerConnection _srServerConnection;

    public QualeVexMapGenerationRequestDetails_ViewModel(CropRecordsApp app, IClientDeviceUser clientDeviceUser, MELLAREXServerConnection srServerConnection)
    {
        _clientDeviceUser = clientDeviceUser;
        _srServerConnection = srServerConnection;
        App = app;

        HeaderText = "QualeVex Request";
    }

    public override Type WPFViewType()
    {
        return typeof(QualeVexMapGenerationRequestDetails_View);

    }

    public Guid QualeVexMapRequestID
    {
        get => _qualeVexMapRequestID;
        set { _qualeVexMapRequestID = value; RaisePropertyChanged(); }
    }
    Guid _qualeVexMapRequestID = Guid.Empty;


    public Int64 Priority
    {
        get => _priority;
        set { _priority = value; RaisePropertyChanged(); }
    }
    private Int64 _priority = -999;

    public String LocalDateTimeToRunWaterModelsAt
    {
        get => _localDateTimeToRunWaterModelsAt;
        set { _localDateTimeToRunWaterModelsAt = value; RaisePropertyChanged(); }
    }
    String _localDateTimeToRunWaterModelsAt = "";


    public String RequestTimeStamp
    {
        get => _requestTimeStamp;
        set { _requestTimeStamp = value; RaisePropertyChanged(); }
    }
    String _requestTimeStamp = "";

    public String CompletedTimeStamp
    {
        get => _completedTimeStamp;
        set { _completedTimeStamp = value; RaisePropertyChanged(); }
    }
    String _completedTimeStamp = "";

    public String Status
    {
        get => _status;
        set { _status = value; RaisePropertyChanged(); }
    }
    String _status = "";


    public String LogData
    {
        get => _logData;
        set { _logData = value; RaisePropertyChanged(); }
    }
    String _logData = "";

    /// <summary>
    /// Call from the UI thread. The continuation is scheduled with
    /// TaskScheduler.FromCurrentSynchronizationContext, which needs a current context, and it sets
    /// bound properties.
    /// </summary>
    public void LoadData(Guid qualeVexMapRequestID)
    {
        QualeVexGetMapGenerationRequestDetailsResultDTO? requestDetails = null;

        Task.Run(async () =>
        {
            requestDetails = await QualeVexGetMapGenerationRequestDetails.GetMapGenerationRequestDetails(_srServerConnection, qualeVexMapRequestID);
        }).ContinueWith(t =>
        {
            // requestDetails is read only here, after the Task.Run task has completed and its
            // assignment has run.
            QualeVexMapRequestID = requestDetails.QualeVexMapRequestID;
            Priority = requestDetails.Priority;
            // Run time ticks get no kind, while request and completed ticks are marked UTC. None
            // are converted, so ticks of 0 print as 0001-01-01 00:00:00.
            LocalDateTimeToRunWaterModelsAt = new DateTime(requestDetails.LocalDateTimeToRunWaterModelsAt).ToString("yyyy-MM-dd HH:mm:ss");
            RequestTimeStamp = new DateTime(requestDetails.RequestTimeStampTicks, DateTimeKind.Utc).ToString("yyyy-MM-dd HH:mm:ss");
            CompletedTimeStamp = new DateTime(requestDetails.CompletedTimeStampTicks, DateTimeKind.Utc).ToString("yyyy-MM-dd HH:mm:ss");
            Status = requestDetails.Status;
            // Non-empty log text is parsed as JSON and written back indented, so {"a":1} is shown
            // over three lines. An empty string is kept empty rather than parsed.
            if(requestDetails.LogData != "")
            {
                var x = Newtonsoft.Json.Linq.JToken.Parse(requestDetails.LogData);
                LogData = x.ToString(Newtonsoft.Json.Formatting.Indented);
            }
            else
            {
                LogData = "";
            }
        }, TaskScheduler.FromCurrentSynchronizationContext());
    }
}
