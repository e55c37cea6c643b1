/*
 * Opens the ElnoRex debug screen as a tab, or focuses the tab it already opened, recognising it by
 * its header text. A new view model is resolved from the injected service provider, wired to the
 * tabbed view, added as a document and then loaded.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace DalbeZo.Views.Admin.ElnoRexAdmin
{
    [SRDISingleton()]
    public class ElnoRexDebug_TabNavigator
    {
        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly IServiceProvider serviceProvider;

        public ElnoRexDebug_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            _clientDeviceUser = clientDeviceUser;
            this.serviceProvider = serviceProvider;
        }

        public async Task DisplayElnoRexDebugger3D(TabbedView_ViewModel tabbedView)
        {
            // The same header is both the key for finding an existing tab and the title of a new
            // one, so changing it here keeps both in step.
            const string screenHeader = "ElnoRex 3D Debugger";

            //If the debugger already exists in the tab view, simply switch to it.
            if (tabbedView.ScreenAlreadyExists(screenHeader))
            {
                tabbedView.FocusTab(screenHeader);
                return;
            }

            //Otherwise, we need to create a new debugger viewmodel
            if (_clientDeviceUser.CurrentUser == null)
            {
                // Returns without opening anything when no user is signed in.
                return;
            }

            ElnoRexDebugViewModel viewModel = serviceProvider.GetRequiredService<ElnoRexDebugViewModel>();

            viewModel.ShowTabCloseButton = true;
            viewModel.TabbedView = tabbedView;
            viewModel.ParentWindow = tabbedView.ParentWindow;
            viewModel.HeaderText = screenHeader;
            tabbedView.AddDocument(viewModel, screenHeader);
            // Load runs after the tab is added, so the tab appears before its farm list is filled.
            await viewModel.Load();
        }
    }
}
