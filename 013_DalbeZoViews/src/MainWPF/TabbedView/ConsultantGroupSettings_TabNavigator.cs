/*
 * Opens the consultant group settings screen as a tab keyed by the client device ID and sets it up
 * asynchronously. An existing tab is focused and the returned task completes; otherwise the
 * resolved view model is linked to the tabbed view, added under the key, and SetApp is awaited
 * with no arguments.
 */
using System;
using System.Threading.Tasks;
using DalbeZo.Views.Admin.AdminConsultantGroups.ConsultantGroupSettings;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class ConsultantGroupSettings_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        private ClientDeviceUser _clientDeviceUser;

        public ConsultantGroupSettings_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }


        public async Task DisplayAdminConsultantGroupSettings(TabbedView_ViewModel tabbedView)
        {
            string screenID = $"UserElnoRexs_MapGeneration {_clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }


            ConsultantGroupSettings_ViewModel viewModel = _serviceProvider.GetRequiredService<ConsultantGroupSettings_ViewModel>();
            viewModel.TabbedView = tabbedView;
            // The tab is added before the await, so it is in the tabbed view while SetApp still
            // runs; an awaiting caller resumes only after SetApp ends.
            tabbedView.AddDocument(viewModel, screenID);
            await viewModel.SetApp();
        }


    }
}
