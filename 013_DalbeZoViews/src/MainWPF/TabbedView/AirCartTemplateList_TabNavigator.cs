using System;
using DalbeZo.Views.EditDropDowns.AirCartTemplates;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    /// <summary>
    /// Singleton navigator for the admin-only air cart template list.
    /// </summary>
    [SRDISingleton]
    public class AirCartTemplateList_TabNavigator
    {
        private IServiceProvider _ServiceProvider;
        private ClientDeviceUser _clientDeviceUser;

        public AirCartTemplateList_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            _ServiceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }

        #region DisplayAirCartTemplateListView
        public void DisplayAirCartTemplateListView(TabbedView_ViewModel tabbedView)
        {

            // Users who are not administrators get nothing, not even focus on an open tab.
            if (_clientDeviceUser.IsAdministrator == false) { return; }

            
            // The key uses the device user ID, so each device user keeps one list tab.
            string screenID;

            ////	Setup the id for the new screen.
            screenID = $"AirCartTemplateList {_clientDeviceUser.ClientDeviceUserID}";

            ////	Does the new screen already exist?
            if (tabbedView.ScreenAlreadyExists(screenID) == true)
            {
                ////	Tell the tab view to move the window forward but DO NOT create a new window.
                tabbedView.FocusTab(screenID);
                return;
            }
            else
            {
                //	Get the view model.
                AirCartTemplateList_ViewModel vm = _ServiceProvider.GetRequiredService<AirCartTemplateList_ViewModel>();
                // Set before SetApp so the view model holds the tab view while loading.
                vm.TabbedView = tabbedView;
                vm.SetApp(tabbedView.App);

                tabbedView.AddDocument(vm, screenID);
            }

        }
        #endregion
    }
}
