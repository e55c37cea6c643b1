using DalbeZo.Views.EditDropDowns.CropHealths;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    /// <summary>
    /// Singleton navigator for the crop health list; it has no administrator check.
    /// </summary>
    [SRDISingleton]
    public class CropHealthsView_TabNavigator
    {

        private ClientDeviceUser _clientDeviceUser;
        private IServiceProvider _ServiceProvider;

        public CropHealthsView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            _clientDeviceUser = clientDeviceUser;
            _ServiceProvider = serviceProvider;
        }

        #region DisplayCropHealthsView
        public void DisplayCropHealthsView(TabbedView_ViewModel tabbedView)
        {
            // Keyed by ClientDeviceID, so one crop health tab per device whoever is signed in.
            string screenID;

            ////	Setup the id for the new screen.
            screenID = $"CropHealths {_clientDeviceUser.ClientDeviceID}";

            ////	Does the new screen already exist?
            if (tabbedView.ScreenAlreadyExists(screenID) == true)
            {
                ////	Tell the tab view to move the window forward but DO NOT create a new window.
                tabbedView.FocusTab(screenID);
                return;
            }
            else
            {

                CropHealthsView_ViewModel vm = _ServiceProvider.GetRequiredService<CropHealthsView_ViewModel>();
                // Set before SetApp so the view model holds the tab view while loading.
                vm.TabbedView = tabbedView;
                vm.SetApp(tabbedView.App);
                tabbedView.AddDocument(vm, screenID);
            }

        }
        #endregion
    }
}
