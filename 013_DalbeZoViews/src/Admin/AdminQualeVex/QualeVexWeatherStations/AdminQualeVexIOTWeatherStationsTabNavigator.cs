/*
 * Opens the weather-station admin screen as a document tab. The screen id joins a fixed prefix
 * with the current user's ClientDeviceID, so a repeat request from the same device focuses the tab
 * found by ScreenAlreadyExists rather than adding another.
 */
using System;
using System.Threading.Tasks;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Microsoft.Extensions.DependencyInjection;
using NLog;

namespace DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations
{
    [SRDISingleton]
    public class AdminQualeVexIOTWeatherStationsTabNavigator
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly IClientDeviceUser _clientDeviceUser;

        public AdminQualeVexIOTWeatherStationsTabNavigator(IServiceProvider serviceProvider, IClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }

        public async Task DisplayAdminQualeVexIOTWeatherStations(TabbedView_ViewModel tabbedView)
        {
            var screenId = $"AdminQualeVexIOTWeatherStations {this._clientDeviceUser.ClientDeviceID}";

            // check to see if we already have a tab open for this screenId
            if (tabbedView.ScreenAlreadyExists(screenId))
            {
                // if so, then focus that tab..
                tabbedView.FocusTab(screenId);
            }
            else
            {
                // otherwise add that tab
                var viewModel = _serviceProvider.GetRequiredService<QualeVexWeatherStationsViewModel>();
                // Data is loaded before the parent reference is set and the tab is added, so
                // AddDocument runs only after SetDataAsync completes; if that call throws, no tab
                // is added.
                await viewModel.SetDataAsync();
                viewModel.TabbedView = tabbedView; // Set parent reference
                tabbedView.AddDocument(viewModel, screenId);
            }
        }
    }
}
