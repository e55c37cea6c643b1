/*
 * Opens the field map viewer as a single tab per device. It builds a key from the device ID given
 * at construction and focuses a tab that already has it. Otherwise it resolves the view model from
 * the injected provider, gives it the tabbed view and app, and adds it.
 */
using DalbeZo;
using CropRecordsClientDB;
using DalbeZo.Views.FieldView.FieldMaps;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView {
    [CropRecordsPCL.SRDISingleton]
    public class FieldMapViewer_TabNavigator {
        IServiceProvider _serviceProvider;
        CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;

        public FieldMapViewer_TabNavigator(
            IServiceProvider serviceProvider,
            CropRecordsClientDB.ClientDeviceUser clientDeviceUser) {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }

        public void DisplayFieldMapViewer(
            TabbedView_ViewModel tabbedView) {
            // No field or farm is in the key, so one viewer tab serves the whole device.
            var screenID = $"FieldMapViewer {_clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(screenID)) {
                tabbedView.FocusTab(screenID);
                return;
            }

            var viewModel = _serviceProvider.GetRequiredService<FieldMapViewer_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App);

            tabbedView.AddDocument(viewModel, screenID);
        }

    }
}
