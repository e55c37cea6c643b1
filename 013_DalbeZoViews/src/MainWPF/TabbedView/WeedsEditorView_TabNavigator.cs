/*
 * Opens the weeds editor as a tab keyed on the client device ID. A repeat call finds the tab by
 * that ID and focuses it instead of resolving another view model.
 */
using DalbeZo.Views.EditDropDowns.WeedsEditor;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class WeedsEditorView_TabNavigator
    {
        ClientDeviceUser clientDeviceUser;
        IServiceProvider serviceProvider;

        public WeedsEditorView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            this.clientDeviceUser = clientDeviceUser;
            this.serviceProvider = serviceProvider;
        }
        public void DisplayWeedsEditorView(TabbedView_ViewModel tabbedView)
        {
            // The leading space is part of the ID; for example, device 11 gives " WeedsEditor 11",
            // so lookups must use the identical string.
            var screenID = $" WeedsEditor {this.clientDeviceUser.ClientDeviceID}";
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            var parameterViewModel = serviceProvider.GetRequiredService<WeedsEditorView_ViewModel>();
            parameterViewModel.TabbedView = tabbedView;

            parameterViewModel.SetApp(tabbedView.App);

            tabbedView.AddDocument(parameterViewModel, screenID);

        }

    }
}
