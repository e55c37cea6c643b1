/*
 * Opens the weed types editor as a tab, one per client device ID. If that tab is already open, it
 * is focused instead of building a new view model.
 */
using DalbeZo.Views.EditDropDowns.WeedTypes;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class WeedTypesView_TabNavigator
    {
        ClientDeviceUser clientDeviceUser;
        IServiceProvider serviceProvider;
        public WeedTypesView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            this.clientDeviceUser = clientDeviceUser;
            this.serviceProvider = serviceProvider;
        }
        public void DisplayWeedTypesView(TabbedView_ViewModel tabbedView)
        {
            // Compared exactly as written, leading space included; for example, device 11 gives "
            // WeedTypes 11". Any change to this string stops matching tabs opened with the old
            // one.
            var screenID = $" WeedTypes {this.clientDeviceUser.ClientDeviceID}";
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            var parameterViewModel = serviceProvider.GetRequiredService<WeedTypesView_ViewModel>();
            parameterViewModel.TabbedView = tabbedView;

            parameterViewModel.SetApp(tabbedView.App);

            tabbedView.AddDocument(parameterViewModel, screenID);

        }
    }
}
