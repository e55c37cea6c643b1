using System;
using DalbeZo.Views.QualeVex;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    /// <summary>
    /// Shows the details of one map generation request, one tab per request and client device.
    /// </summary>
    [SRDISingleton]
    public class QualeVexMapGenerationRequestDetails_TabNavigator
    {
        private IClientDeviceUser _clientDeviceUser;
        IServiceProvider _serviceProvider;
        public QualeVexMapGenerationRequestDetails_TabNavigator(IClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            _clientDeviceUser = clientDeviceUser;
            _serviceProvider = serviceProvider;
        }
        public void DisplayQualeVexMapGenerationRequestDetails(TabbedView_ViewModel? tabbedView, Guid qualeVexMapRequestID)
        {
            if (tabbedView == null)
            {
                return;
            }

            // The request ID is in the key, so asking again for the same request focuses the tab
            // already showing it.
            var screenIdentifier = $"DisplayQualeVexMapGenerationRequestDetails {_clientDeviceUser.ClientDeviceID} {qualeVexMapRequestID}";
            if (tabbedView.ScreenAlreadyExists(screenIdentifier))
            {
                tabbedView.FocusTab(screenIdentifier);
                return;
            }

            var screen = _serviceProvider.GetRequiredService<QualeVexMapGenerationRequestDetails_ViewModel>();
            screen.TabbedView = tabbedView;
            tabbedView.AddDocument(screen, screenIdentifier);

            // Loading happens after AddDocument; moving it earlier would run the load before the
            // screen is hosted.
            screen.LoadData(qualeVexMapRequestID);
        }
    }
}
