/*
 * Opens the observation editor for one bay map within a farm, field and crop planting. The
 * injected device user and each of the farm, field and planting are checked first. The key joins
 * the farm, field, planting and bay map IDs, so each bay map in each planting gets its own tab. A
 * new view model receives all four objects through SetBayMapObservation and is then added under
 * that key.
 */
using DalbeZo;
using DalbeZo.Views.BayMaps.BayMapObservationEditor;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView {
    [CropRecordsPCL.SRDISingleton]
    public class BayMapObservationEditorView_Tab_Navigator {
        private IServiceProvider _serviceProvider;

        private readonly ClientDeviceUser _clientDeviceUser;

        public BayMapObservationEditorView_Tab_Navigator(
            IServiceProvider serviceProvider,
            ClientDeviceUser clientDeviceUser) {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }

        public void BayMapObservationEditorView_Screen(
            TabbedView_ViewModel tabbedView,
            Farm_Desktop farm,
            Field field,
            CropPlanting cropPlanting,
            BayMap bayMap) {
            // A null in any checked input ends the call with no tab and no message to the user.
            if (_clientDeviceUser == null) {
                return;

            }
            if (farm == null) {
                return;
            }

            if (field == null) {
                return;
            }

            if (cropPlanting == null) {
                return;
            }


            // The four IDs are separated by spaces. Reopening the same bay map under the same
            // farm, field and planting focuses its tab, while the same bay map ID under another
            // planting opens a separate one.
            var screenID = $"BayMapObservationEditorView {farm.FarmID} {field.FieldID} {cropPlanting.CropPlantingID} {bayMap.BayMapID}";

            if (tabbedView.ScreenAlreadyExists(screenID)) {
                tabbedView.FocusTab(screenID);
                return;
            }

            var viewModel = _serviceProvider.GetRequiredService<BayMapObservationEditorViewModel>();
            viewModel.TabbedView = tabbedView;
            // The view model is filled before AddDocument, so the tab never shows without its bay
            // map.
            viewModel.SetBayMapObservation(
                tabbedView.App,
                farm,
                field,
                cropPlanting,
                bayMap);

            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
