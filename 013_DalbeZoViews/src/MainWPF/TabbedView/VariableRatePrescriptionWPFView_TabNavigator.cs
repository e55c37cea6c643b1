/*
 * Opens the editor for one variable rate prescription in a tab, one per prescription ID. An
 * existing tab with that prescription's screen ID is focused. Otherwise a container-resolved view
 * model is linked to the tabbed view, loaded asynchronously with the farm and the prescription,
 * and then added.
 */
using DalbeZo.Views.VariableRate.VariableRatePrescriptionWPF;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class VariableRatePrescriptionWPFView_TabNavigator
    {
        IServiceProvider serviceProvider;

        public VariableRatePrescriptionWPFView_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Add tab to show a VR Prescription editor
        /// </summary>
        /// <param name="tabbedView"></param>
        /// <param name="farm"></param>
        /// <param name="prescription"></param>
        public async Task DisplayVariableRatePrescriptionWPF(TabbedView_ViewModel tabbedView, Farm_Desktop farm, VariableRatePrescription prescription)
        {
            // The ID holds only VariableRatePrescriptionID, so opening the same prescription with
            // a different farm still focuses the first tab.
            string screenID = $"VariableRatePrescription {prescription.VariableRatePrescriptionID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            VariableRatePrescriptionWPFView_ViewModel viewModel = this.serviceProvider.GetRequiredService<VariableRatePrescriptionWPFView_ViewModel>();
            viewModel.TabbedView = tabbedView;
            
            // This is awaited before AddDocument, so the tab shows up only after SetApp completes,
            // and not at all if it throws.
            await viewModel.SetApp(farm, prescription);
            
            tabbedView.AddDocument(viewModel, screenID);
        }

    }
}
