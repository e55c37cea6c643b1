/*
 * Opens the fertility plan totals update for one prescription as a WPF window through the tabbed
 * view's App, not as a tab. No screen ID is built and no existing window is looked up, and the
 * tabbed view is used only to reach App.
 */
using System;
using System.Windows;
using DalbeZo;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DalbeZo.Views.VariableRate;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class VariableRateUpdateFertilityPlanTotals_TabNavigator
    {
        IServiceProvider serviceProvider;

        public VariableRateUpdateFertilityPlanTotals_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Shows a modal dialog to allow the user to update fertility plan totals from a specified variable rate prescription
        /// </summary>
        /// <param name="tabbedView"></param>
        /// <param name="variableRatePrescription"></param>
        public void DisplayVariableUpdateRateFertilityPlanTotalsDialog(TabbedView_ViewModel tabbedView, VariableRatePrescription variableRatePrescription)
        {
            VariableRateUpdateFertilityPlanTotals_ViewModel viewModel = this.serviceProvider.GetRequiredService<VariableRateUpdateFertilityPlanTotals_ViewModel>();

            // The view model is given the App and the prescription before the window is created
            // with it.
            viewModel.SetVariableRatePrescription(tabbedView.App, variableRatePrescription);
            
            // The title and a new view instance are fixed here; only the view model varies with
            // the prescription.
            tabbedView.App.DisplayWPFWindow(null, true, "Update Product Rates From Variable Rate", ResizeMode.CanResizeWithGrip, new VariableRateUpdateFertilityPlanTotals_View(), viewModel, 800, 571);
        }
    }
}
