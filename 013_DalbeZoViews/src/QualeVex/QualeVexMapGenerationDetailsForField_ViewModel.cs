/*
 * Loads one field's map generation requests from the server and exposes them as two bindable lists
 * of row view models, one for unprocessed requests and one for processed ones. LoadData clears
 * both lists and fetches on a thread pool task. It then builds the rows in a continuation
 * scheduled on the caller's synchronization context. Each row is resolved from the service
 * provider, filled from its DTO and given this TabbedView, so its command opens request details in
 * the same tabbed view.
 */
using System.ComponentModel;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;

namespace DalbeZo.Views.QualeVex;

[SRDITransient]
public class QualeVexMapGenerationDetailsForField_ViewModel : ViewModelBase
{
    private readonly MELLAREXServerConnection _srServerConnection;
    private readonly IServiceProvider _serviceProvider;

    public QualeVexMapGenerationDetailsForField_ViewModel(CropRecordsApp app, MELLAREXServerConnection srServerConnection, IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
        _srServerConnection = srServerConnection;
        App = app; 
        HeaderText = "QualeVex";
    }

    public override Type WPFViewType()
    {
        return typeof(QualeVexMapGenerationDetailsForField_View);
    }

    public BindingList<QualeVexMapGenerationDetailsForField_UnprocessedRow_ViewModel> UnprocessedRequests { get; set; } = new();
    public BindingList<QualeVexMapGenerationDetailsForField_ProcessedRow_ViewModel> ProcessedRequests { get; set; } = new();

    public void LoadData(Guid fieldID)
    {
        QualeVexMapGenerationDetailsForFieldResultDTO? fieldDetails = null;

        ViewModelBase_Manager.ClearBindingList(UnprocessedRequests);
        ViewModelBase_Manager.ClearBindingList(ProcessedRequests);
        // Call LoadData on a thread with a synchronization context, such as the UI thread.
        // TaskScheduler.FromCurrentSynchronizationContext throws otherwise, and the lists it fills
        // are bound to controls.
        Task.Run(async () =>
        {
            fieldDetails = await QualeVexGetMapGenerationDetailsForField.GetMapGenerationDetailsForField(_srServerConnection, fieldID);
        }).ContinueWith(t =>
        {
            // The continuation runs whether or not the fetch failed. A thrown fetch leaves
            // fieldDetails null, so the lists stay empty and FieldName keeps its old value.
            if(null == fieldDetails)
            {
                return;
            }

            FieldName = fieldDetails.FieldName;

            foreach (var unprocRequest in fieldDetails.UnprocessedRequests)
            {

                var unprocVM = _serviceProvider.GetRequiredService<QualeVexMapGenerationDetailsForField_UnprocessedRow_ViewModel>();
                unprocVM.SetUnprocessedRequest(unprocRequest);
                unprocVM.TabbedView = TabbedView;
                UnprocessedRequests.Add(unprocVM);
            }


            foreach (var processedRequest in fieldDetails.ProcessedRequests)
            {

                var procVM = _serviceProvider.GetRequiredService<QualeVexMapGenerationDetailsForField_ProcessedRow_ViewModel>();
                procVM.SetProcessedRequest(processedRequest);
                procVM.TabbedView = TabbedView;
                ProcessedRequests.Add(procVM);
            }
        }, TaskScheduler.FromCurrentSynchronizationContext());
    }
    
    public String FieldName
    {
        get => _fieldName;
        set { _fieldName = value; RaisePropertyChanged(); }
    }
    String _fieldName = "";
}
