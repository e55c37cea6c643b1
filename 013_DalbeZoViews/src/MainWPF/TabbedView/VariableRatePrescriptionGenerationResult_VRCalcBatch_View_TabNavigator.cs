/*
 * Opens a generation result for one VRCalcBatch of a farm in a tab. A view model resolved from the
 * injected container gets the tabbed view, then the App, the farm and the batch. It is added with
 * a null screen ID, and no existing tab is looked up, so repeated calls for the same batch each
 * add a view model.
 */
using DalbeZo.Views.VariableRate.VariableRatePrescriptionGenerationResult_VRCalcBatches;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using ReactiveUI;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    /// <summary>
    /// VRPrescriptionGenerationResult_VRCalcBatch_View tab navigator
    /// </summary>
    [CropRecordsPCL.SRDISingleton()]
    public class VariableRatePrescriptionGenerationResult_VRCalcBatch_View_TabNavigator
    {
        IServiceProvider serviceProvider;

        public VariableRatePrescriptionGenerationResult_VRCalcBatch_View_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }
        
        public void DisplayVariableRatePrescriptionGenerationResult_VRCalcBatch_View(TabbedView_ViewModel tabbedView, Farm_Desktop farm, VRCalcBatch vrCalcBatch)
        {
            VariableRatePrescriptionGenerationResult_VRCalcBatch_View_ViewModel viewModel = this.serviceProvider.GetRequiredService<VariableRatePrescriptionGenerationResult_VRCalcBatch_View_ViewModel>();

            viewModel.TabbedView = tabbedView;

            // Farm and batch are forwarded together; the method reads no member of either.
            viewModel.SetApp(tabbedView.App, farm, vrCalcBatch);

            tabbedView.AddDocument(viewModel, null);
        }
    }
}
