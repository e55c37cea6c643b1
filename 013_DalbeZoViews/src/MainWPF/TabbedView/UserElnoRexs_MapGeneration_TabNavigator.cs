/*
 * Opens the map generation screen in a tab keyed by the client device ID. An open tab under that
 * key is focused; otherwise a resolved view model is given the tabbed view, its parent window and
 * app, and an optional field name, then added.
 */
using System;
using DalbeZo.Views.ElnoRex.UserElnoRexs;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class UserElnoRexs_MapGeneration_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;
        public UserElnoRexs_MapGeneration_TabNavigator(IServiceProvider serviceProvider, CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }

        /// <summary>
        /// The field name is applied only when a new tab is made. If the tab is already open, it is
        /// just focused and a passed name has no effect on it.
        /// </summary>
        public void DisplayUserElnoRexs_MapGeneration(TabbedView_ViewModel tabbedView, string? fieldName = null)
        {
            var screenIdentifier = $"UserElnoRexs_MapGeneration {_clientDeviceUser.ClientDeviceID}";
            if (tabbedView.ScreenAlreadyExists(screenIdentifier))
            {
                tabbedView.FocusTab(screenIdentifier);
                return;
            }

            var screen = _serviceProvider.GetRequiredService<UserElnoRexs_MapGeneration_View_ViewModel>();
            screen.TabbedView = tabbedView;
            screen.ParentWindow = tabbedView.ParentWindow;
            screen.SetApp(tabbedView.App, fieldName);
            tabbedView.AddDocument(screen, screenIdentifier);
        }
    }
}
