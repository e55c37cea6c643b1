/*
 * Opens the variable rate prescription generation screen for a farm, reusing the tab for the same
 * farm ID. An open tab with that ID is focused. Otherwise a container-resolved view model gets the
 * tabbed view, then the App and the farm, and is added under the ID.
 */
using DalbeZo.Views.VariableRate.VariableRatePrescriptionGeneration;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    /// <summary>
    /// VariableRatePrescriptionGenerationView tab navigator
    /// </summary>
    [CropRecordsPCL.SRDISingleton()]
    public class VariableRatePrescriptionGenerationView_TabNavigator
    {
        IServiceProvider serviceProvider;
        
        public VariableRatePrescriptionGenerationView_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public void DisplayVariableRatePrescriptionGenerationView(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
        {
            // Farm 4 gives "VariableRatePrescriptionGeneration 4". The farm must not be null,
            // since FarmID is read before anything else.
            string screenID = $"VariableRatePrescriptionGeneration {farm.FarmID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            VariableRatePrescriptionGenerationView_ViewModel viewModel = this.serviceProvider.GetRequiredService<VariableRatePrescriptionGenerationView_ViewModel>();

            viewModel.TabbedView = tabbedView;

            viewModel.SetApp(tabbedView.App, farm);

            tabbedView.AddDocument(viewModel, screenID);
        }

    }
}
