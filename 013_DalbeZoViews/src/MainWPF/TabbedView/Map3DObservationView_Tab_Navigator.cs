/*
 * Opens a 3D map observation tab for one crop planting on a farm, keyed by both IDs. An existing
 * tab with that key is focused. Otherwise a view model from the service provider gets the App, the
 * planting and the Map3D, and is added under the key.
 */
using DalbeZo.Views.Map3DObservation.Map3DObservationAddEditView;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class Map3DObservationView_Tab_Navigator
    {
        private readonly IServiceProvider _serviceProvider;

        public Map3DObservationView_Tab_Navigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public void Map3DObservationView_Screen(TabbedView_ViewModel tabbedView, Farm_Desktop farm, CropPlanting cropPlanting, Map3D map3D)
        {
            // Farm 12 and planting 7 give "Map3DObservation 12 7"; a null farm or planting throws
            // here before any check.
            var screenId = $"Map3DObservation {farm.FarmID} {cropPlanting.CropPlantingID}";
            if (tabbedView.ScreenAlreadyExists(screenId))
            {
                tabbedView.FocusTab(screenId);
                return;
            }

            var screenView_ViewModel = _serviceProvider.GetRequiredService<Map3DObservationViewModel>();
            screenView_ViewModel.TabbedView = tabbedView;
            // The farm takes part only in the key; SetMap3D receives the App, the planting and the
            // map.
            screenView_ViewModel.SetMap3D(tabbedView.App, cropPlanting, map3D);
            tabbedView.AddDocument(screenView_ViewModel, screenId);
        }
    }
}
