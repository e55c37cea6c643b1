/*
 * Opens the batch delete screen for a farm's variable rate prescriptions in a tab. It does so
 * through a static extension method on TabbedView_ViewModel rather than through an injected
 * navigator instance.
 */
using CropRecordsClientDB;
using DalbeZo.Views.VariableRate.VariableRatePrescriptionsBatchDelete;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    public static class VariableRatePrescriptionsBatchDeleteView_TabTavigator
    {
        /// <summary>
        /// Called as tabbedView.DisplayVariableRatePrescriptionsBatchDeleteView(user, farm). An
        /// open tab for the farm is focused; otherwise a view model built with the caller's user is
        /// added under the farm's ID.
        /// </summary>
        public static void DisplayVariableRatePrescriptionsBatchDeleteView(this TabbedView_ViewModel tabbedView, ClientDeviceUser clientDeviceUser, Farm_Desktop farm)
        {
            string screenID = $"VariableRatePrescriptionsBatchDelete {farm.FarmID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            VariableRatePrescriptionsBatchDelete_View_ViewModel viewModel = new VariableRatePrescriptionsBatchDelete_View_ViewModel(clientDeviceUser);
            viewModel.TabbedView = tabbedView;

            viewModel.SetApp(tabbedView.App, farm);
            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
