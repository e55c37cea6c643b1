/*
 * Follows the same row pattern as the processed row, for a request that has no completion time or
 * status yet. The field view model fills it through SetUnprocessedRequest and sets TabbedView.
 * ViewFieldCommand opens the request details tab for its request ID.
 */
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsWPF;

using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;

namespace DalbeZo.Views.QualeVex;

[SRDITransient]
public class QualeVexMapGenerationDetailsForField_UnprocessedRow_ViewModel : ViewModelBase
{
    private readonly QualeVexMapGenerationRequestDetails_TabNavigator _qualeVexMapGenerationRequestDetailsTabNavigator;

    public QualeVexMapGenerationDetailsForField_UnprocessedRow_ViewModel(CropRecordsApp app, QualeVexMapGenerationRequestDetails_TabNavigator qualeVexMapGenerationRequestDetailsTabNavigator) 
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



    public ICommand ViewFieldCommand
    {
        get
        {
            // A new command is built on each read. The lambda captures the instance, so the ID
            // used is the one current when the command runs.
            return new DelegateCommand(() =>
            {
                _qualeVexMapGenerationRequestDetailsTabNavigator.DisplayQualeVexMapGenerationRequestDetails(TabbedView, _qualeVexMapRequestID);
            });
        }
    }



    /// <summary>
    /// Copies the ID and priority unchanged and turns the two tick values into yyyy-MM-dd HH:mm:ss
    /// text. The run time has no kind and the request time is marked UTC; neither is converted to
    /// local time.
    /// </summary>
    public void SetUnprocessedRequest(QualeVexMapGenerationDetailsForFieldResult_UnProcessedRequest_DTO unProcessedRequest)
    {
        QualeVexMapRequestID = unProcessedRequest.QualeVexMapRequestID;
        Priority = unProcessedRequest.Priority;
        LocalDateTimeToRunWaterModelsAt = new DateTime(unProcessedRequest.LocalDateTimeToRunWaterModelsAt).ToString("yyyy-MM-dd HH:mm:ss"); 
        RequestTimeStamp = new DateTime(unProcessedRequest.RequestTimeStampTicks, DateTimeKind.Utc).ToString("yyyy-MM-dd HH:mm:ss");
    }
}
