/*
 * Opens the VR zones main screen for one farm, field and crop planting, reusing a tab already
 * showing that combination. The user injected through the constructor is handed to each new view
 * model, which is built directly with new.
 */
using DalbeZo.Views.VRZones;
using CropRecordsClientDB;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    // VR zones main screen
    [CropRecordsPCL.SRDISingleton()]
    public class VRZone_MainView_Tab_Navigator
    {
        private ClientDeviceUser clientDeviceUser;
        
        public VRZone_MainView_Tab_Navigator(ClientDeviceUser clientDeviceUser)
        {
            this.clientDeviceUser = clientDeviceUser;
        }

        public void ShowVRZonesMainView_Screen(TabbedView_ViewModel tabbedView, Farm_Desktop farm, Field field, CropPlanting cropPlanting)
        {
            // If the user or any of the three arguments is null, the method returns without
            // opening or focusing anything.
            if (clientDeviceUser != null && farm != null && field != null && cropPlanting != null)
            {
                // Farm 1, field 2 and planting 3 give "VRZonesMainViewModel 1 2 3"; the user is
                // not part of the ID.
                string screenID = $"VRZonesMainViewModel {farm.FarmID} {field.FieldID} {cropPlanting.CropPlantingID}";

                if (tabbedView.ScreenAlreadyExists(screenID))
                {
                    tabbedView.FocusTab(screenID);
                    return;
                }

                VRZone_MainView_ViewModel vm = new VRZone_MainView_ViewModel(clientDeviceUser);
                vm.TabbedView = tabbedView;

                vm.SetApp(tabbedView.App, farm, field, cropPlanting);

                tabbedView.AddDocument(vm, screenID);
            }
        }
    }
}
