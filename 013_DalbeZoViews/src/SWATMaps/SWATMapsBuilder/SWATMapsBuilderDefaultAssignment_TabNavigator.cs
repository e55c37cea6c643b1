/*
 * Opens the default map-builder assignment screen as a tab and keeps at most one such tab per
 * client device. If a tab with the device-specific screen name already exists, it is focused and
 * nothing else happens. Otherwise a new view model is resolved from the service provider, given
 * the tabbed view, app and company, and added as a document.
 */
using CropRecordsPCL;
using CropRecordsClientDB;
using DalbeZo.Views.MainWPF.TabbedView;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.SWATMaps.SWATMapsBuilder
{
    [SRDISingleton]
    public class SWATMapsBuilderDefaultAssignment_TabNavigator
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly ClientDeviceUser _clientDeviceUser;

        public SWATMapsBuilderDefaultAssignment_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }

        public void DisplaySwatMapsBuilderDefaultAssignment(TabbedView_ViewModel tabbedView, Guid companyID = new ())
        {
            var screenName = "SWATMapsBuilderDefaultAssignment " + _clientDeviceUser.ClientDeviceID;
            if (tabbedView.ScreenAlreadyExists(screenName))
            {
                tabbedView.FocusTab(screenName);
                return;
            }

            var swatmapsbuilderDefaultAssignment = _serviceProvider.GetRequiredService<SWATMapsBuilderDefaultAssignment_ViewModel>();
            swatmapsbuilderDefaultAssignment.TabbedView = tabbedView;
            // companyID defaults to Guid.Empty and is passed on only here, when a new tab is
            // created; focusing an existing tab ignores it.
            swatmapsbuilderDefaultAssignment.SetApp(tabbedView.App, companyID);

            tabbedView.AddDocument(swatmapsbuilderDefaultAssignment, screenName);
        }
    }
}
