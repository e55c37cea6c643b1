/*
 * Holds one processed map generation request as display strings for a row in the field details
 * list. The field view model resolves an instance, fills it with SetProcessedRequest and assigns
 * TabbedView. ViewFieldCommand then opens the request details tab for the stored request ID. Each
 * setter raises property change so bound controls refresh.
 */
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsWPF;

using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;

namespace DalbeZo.Views.QualeVex;

[SRDITransient]
public class QualeVexMapGenerationDetailsForField_ProcessedRow_ViewModel : ViewModelBase
{
    private readonly QualeVexMapGenerationRequestDetails_TabNavigator _qualeVexMapGenerationRequestDetailsTabNavigator;

    public QualeVexMapGenerationDetailsForField_ProcessedRow_ViewModel(CropRecordsApp app, QualeVexMapGenerationRequestDetails_TabNavigator qualeVexMapGenerationRequestDetailsTabNavigator) 
    {
        _qualeVexMapGenerationRequestDetailsTabNavigator = qualeVexMapGenerationRequestDetailsTabNavigator;
        App = app;
        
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
    /// <summary>
    /// -999 is what the row shows until SetProcessedRequest assigns the priority from the DTO.
    /// </summary>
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



    public ICommand ViewFieldCommand
    {
        get
        {
            // A new command is built on each read. It reads the request ID and TabbedView only
            // when executed, so it uses the last request set and the TabbedView the parent
            // assigned.
            return new DelegateCommand(() =>
            {
                _qualeVexMapGenerationRequestDetailsTabNavigator.DisplayQualeVexMapGenerationRequestDetails(TabbedView, _qualeVexMapRequestID);
            });
        }
    }



    public void SetProcessedRequest(QualeVexMapGenerationDetailsForFieldResult_ProcessedRequest_DTO processedRequest)
    {
        QualeVexMapRequestID = processedRequest.QualeVexMapRequestID;
        Priority = processedRequest.Priority;
        // The tick count becomes a DateTime with no kind and is printed as is, with no time zone
        // shift; ticks of 0 print as 0001-01-01 00:00:00.
        LocalDateTimeToRunWaterModelsAt = new DateTime(processedRequest.LocalDateTimeToRunWaterModelsAt).ToString("yyyy-MM-dd HH:mm:ss"); 
        // Request and completed ticks are marked as UTC and formatting does not convert them, so
        // the text shows UTC clock time.
        RequestTimeStamp = new DateTime(processedRequest.RequestTimeStampTicks, DateTimeKind.Utc).ToString("yyyy-MM-dd HH:mm:ss");
        CompletedTimeStamp = new DateTime(processedRequest.CompletedTimeStampTicks, DateTimeKind.Utc).ToString("yyyy-MM-dd HH:mm:ss");
        Status = processedRequest.Status;
    }
}
