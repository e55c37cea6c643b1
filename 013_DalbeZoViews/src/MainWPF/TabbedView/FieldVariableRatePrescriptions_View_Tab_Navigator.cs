using System;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    /// <summary>
    /// Singleton navigator for a field's variable-rate prescriptions; one tab per field.
    /// </summary>
    [SRDISingleton]
    public class FieldVariableRatePrescriptions_View_Tab_Navigator
    {
        private IServiceProvider _ServiceProvider;
        private ClientDeviceUser _clientDeviceUser;

        public FieldVariableRatePrescriptions_View_Tab_Navigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
            : base()
        {
            _ServiceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }

        public void ShowFieldVariableRatePrescriptions(TabbedView_ViewModel tabbedView, Farm_Desktop farm, Field field)
        {
            // The key differs from the add-new key only by its suffix, so both screens can be open
            // for one field, e.g. "FieldVariableRatePresriptions 17".
            string screenID;

            ////	Setup the id for the new screen.
            screenID = $"FieldVariableRatePresriptions {field.FieldID}";

            ////	Does the new screen already exist?
            if (tabbedView.ScreenAlreadyExists(screenID) == true)
            {
                ////	Tell the tab view to move the window forward but DO NOT create a new window.
                tabbedView.FocusTab(screenID);
            }
            else
            {
                FieldVariableRatePrescriptions_View_ViewModel viewModel;

                //	Get the view model.
                viewModel = _ServiceProvider.GetRequiredService<FieldVariableRatePrescriptions_View_ViewModel>();

                // Set before SetField so the view model holds the tab view while it loads.
                viewModel.TabbedView = tabbedView;

                //	Pass in the app.
                viewModel.SetField(tabbedView.App, _clientDeviceUser, farm, field);

                //	Create the window.
                tabbedView.AddDocument(viewModel, screenID);
            }
        }
    }
}
