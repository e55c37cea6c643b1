/*
 * Opens the main 3D map observations tab for a farm, field and crop planting. Nothing happens
 * unless the injected user and all three arguments are non-null. The key is built from the farm
 * and planting IDs. An existing tab is focused; otherwise a view model from the service provider
 * receives the App and all three objects.
 */
using DalbeZo.Views.Map3DObservation.Map3DObservationMainView;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class Map3DObservationsMainView_Tab_Navigator
    {
        private readonly IServiceProvider _serviceProvider;
        ClientDeviceUser _clientDeviceUser;

        public Map3DObservationsMainView_Tab_Navigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }

        public void ShowMap3DObservationsMainView_Screen(TabbedView_ViewModel tabbedView, Farm_Desktop farm, Field field, CropPlanting cropPlanting)
        {
            // A null in any of these leaves the method without a tab or an error; tabbedView
            // itself is not checked.
            if (_clientDeviceUser != null && farm != null && field != null && cropPlanting != null)
            {
                // Farm 12 and planting 7 give "Maps3DObservations 12 7". The "Maps" prefix differs
                // from the single observation key "Map3DObservation 12 7", so both screens can be
                // open for the same planting. The field is not part of the key.
                var screenId = $"Maps3DObservations {farm.FarmID} {cropPlanting.CropPlantingID}";
                if (tabbedView.ScreenAlreadyExists(screenId))
                {
                    tabbedView.FocusTab(screenId);
                    return;
                }

                var screenView_ViewModel = _serviceProvider.GetRequiredService<Map3DObservationsMainView_ViewModel>();
                screenView_ViewModel.TabbedView = tabbedView;
                screenView_ViewModel.SetApp(tabbedView.App, farm, field, cropPlanting);

                tabbedView.AddDocument(screenView_ViewModel, screenId);
            }
        }
    }
}
