using System;
using System.Threading.Tasks;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    /// <summary>
    /// Singleton navigator for adding a variable-rate prescription; the caller supplies the user.
    /// </summary>
    [SRDISingleton]
    public class FieldVariableRatePrescriptions_AddNew_View_Tab_Navigator
    {
        private IServiceProvider _ServiceProvider;

        public FieldVariableRatePrescriptions_AddNew_View_Tab_Navigator (IServiceProvider serviceProvider)
        {
            _ServiceProvider = serviceProvider;
        }

        /// <summary>
        /// The tab is added only after SetField finishes, so an exception there leaves no
        /// half-built tab.
        /// </summary>
        public async Task ShowFieldVariableRatePrescriptionsAddNew (TabbedView_ViewModel tabbedView, ClientDeviceUser clientDeviceUser, Farm_Desktop farm, Field field)
        {
            // The key spelling must stay as written, because existing tabs are matched by this
            // exact string.
            string screenID;

            ////	Setup the id for the new screen.
            screenID = $"FieldVariableRatePresriptionsAddNew {field.FieldID}";

            ////	Does the new screen already exist?
            if (tabbedView.ScreenAlreadyExists(screenID) == true)
            {
                ////	Tell the tab view to move the window forward but DO NOT create a new window.
                tabbedView.FocusTab(screenID);
            }
            else
            {
                FieldVariableRatePrescriptions_AddNew_View_ViewModel viewModel;

                //	Get the view model.
                viewModel = _ServiceProvider.GetRequiredService<FieldVariableRatePrescriptions_AddNew_View_ViewModel>();

                // Set before SetField so the view model holds the tab view while loading.
                viewModel.TabbedView = tabbedView;

                //	Pass in the app.
                await viewModel.SetField(tabbedView.App, clientDeviceUser, farm, field);

                //	Create the window.
                tabbedView.AddDocument(viewModel, screenID);
            }

        }
    }
}
