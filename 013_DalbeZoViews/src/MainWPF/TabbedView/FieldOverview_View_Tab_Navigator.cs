using System;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    /// <summary>
    /// Singleton navigator for the field overview; one tab per field.
    /// </summary>
    [SRDISingleton]
    public class FieldOverview_View_Tab_Navigator
    {
        private IServiceProvider _ServiceProvider;
        private ClientDeviceUser _clientDeviceUser;

        public FieldOverview_View_Tab_Navigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
            : base()
        {
            _ServiceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }

        /// <summary>
        /// The farm may be null, but the field must not be, since its ID builds the key.
        /// </summary>
        public void ShowFieldOverview_Screen(TabbedView_ViewModel tabbedView, Farm_Desktop? farm, Field field)
        {
            // The key holds only the field ID, so opening the same field from another farm focuses
            // the existing tab, e.g. field 17 gives "FieldOverview 17".
            string screenID;

            ////	Setup the id for the new screen.
            screenID = $"FieldOverview {field.FieldID}";

            ////	Does the new screen already exist?
            if (tabbedView.ScreenAlreadyExists(screenID) == true)
            {
                ////	Tell the tab view to move the window forward but DO NOT create a new window.
                tabbedView.FocusTab(screenID);
            }
            else
            {
                FieldOverview_View_ViewModel viewModel;

                //	Get the view model.
                viewModel = _ServiceProvider.GetRequiredService<FieldOverview_View_ViewModel>();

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
