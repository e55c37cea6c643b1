/*
 * Opens the prescription generation batches screen for one farm in a tab, reusing an open tab for
 * the same farm. The view model is resolved from the injected service provider, given the tabbed
 * view, then the App and the farm. It is added under the farm-based screen ID.
 */
using DalbeZo.Views.VariableRate.VariableRatePrescriptionGeneration_Batches;
using CropRecordsClientDB;
using ReactiveUI;
using System;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    /// <summary>
    /// VariableRatePrescriptionGeneration_Batches_View tab navigator
    /// </summary>
    [CropRecordsPCL.SRDISingleton()]
    public class VariableRatePrescriptionGeneration_Batches_View_TabNavigator
    {
        IServiceProvider serviceProvider;
        
        public VariableRatePrescriptionGeneration_Batches_View_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public void DisplayVariableRatePrescriptionGenerationBatchesView(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
        {
            // The prefix differs from the generation screen's, so farm 4 can have
            // "VariableRatePrescriptionGeneration 4" and
            // "VariableRatePrescriptionGenerationBatches 4" open at the same time. The farm must
            // not be null, since FarmID is read here.
            string screenID = $"VariableRatePrescriptionGenerationBatches {farm.FarmID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            VariableRatePrescriptionGeneration_Batches_View_ViewModel viewModel = this.serviceProvider.GetRequiredService<VariableRatePrescriptionGeneration_Batches_View_ViewModel>();

            viewModel.TabbedView = tabbedView;

            viewModel.SetApp(tabbedView.App, farm);
            
            tabbedView.AddDocument(viewModel, screenID);
        }

    }
}
