/*
 * Opens the export history of one variable rate prescription in a new tab. The view model is built
 * with new, loaded with the App and the prescription, and added with a null screen ID. No existing
 * tab is looked up, so each call adds another view model.
 */
using CropRecordsClientDB;
using DalbeZo.Views.VariableRate.VariableRatePrescriptionExportHistory;
using Microsoft.Extensions.Logging;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class VariableRatePrescripitionExportHistoryView_TabNavigator
    {
        public VariableRatePrescripitionExportHistoryView_TabNavigator()
        {
        }

        public void DisplayVRPrescriptionCSVExportHistory(TabbedView_ViewModel tabbedView, VariableRatePrescription variableRatePrescription)
        {
            VariableRatePrescriptionExportHistoryView_ViewModel vm = new VariableRatePrescriptionExportHistoryView_ViewModel();
            vm.TabbedView = tabbedView;
            vm.Load(tabbedView.App, variableRatePrescription);
         
            tabbedView.AddDocument(vm, null);
        }
    }
}
