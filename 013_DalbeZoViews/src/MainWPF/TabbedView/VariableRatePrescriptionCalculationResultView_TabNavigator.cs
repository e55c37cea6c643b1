/*
 * Opens prescription calculation results in a new tab through two overloads that share one view
 * model type. One overload takes a generator's crop planting prescription; the other takes a crop
 * planting with one VR calculation. Both construct the view model directly, attach the tabbed
 * view, and pass the App and their data to the matching SetApp overload. Both add it with a null
 * screen ID.
 */
using CropRecordsClientDB;
using CropRecordsClientDB.Models.VariableRate;
using Microsoft.Extensions.Logging;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class VariableRatePrescriptionCalculationResultView_TabNavigator
    {

        public VariableRatePrescriptionCalculationResultView_TabNavigator()
        {
        }

        /// <summary>
        /// Shows the prescription calculation for a crop planting inside a new tab
        /// </summary>
        /// <param name="tabbedView"></param>
        /// <param name="vrpg_CropPlanting_Prescription"></param>
        public void DisplayVariableRatePrescriptionCalculationResultView(TabbedView_ViewModel tabbedView, VariableRatePrescriptionGenerator_CropPlanting_Prescription vrpg_CropPlanting_Prescription)
        {
            // Created with new rather than from a service provider; the class takes no constructor
            // dependencies.
            VariableRatePrescriptionCalculationResultView_ViewModel vm = new VariableRatePrescriptionCalculationResultView_ViewModel();
            vm.TabbedView = tabbedView;

            vm.SetApp(tabbedView.App, vrpg_CropPlanting_Prescription);

            tabbedView.AddDocument(vm, null);
        }

        // shows the calculations for a VR calc
        public void DisplayVariableRatePrescriptionCalculationResultView(TabbedView_ViewModel tabbedView, CropPlanting cropPlanting, VR_Calculation vrCalculation)
        {
            VariableRatePrescriptionCalculationResultView_ViewModel vm = new VariableRatePrescriptionCalculationResultView_ViewModel();
            vm.TabbedView = tabbedView;

            // No duplicate check is made, so calling twice for the same calculation adds two view
            // models.
            vm.SetApp(tabbedView.App, cropPlanting, vrCalculation);

            tabbedView.AddDocument(vm, null);
        }

    }
}
