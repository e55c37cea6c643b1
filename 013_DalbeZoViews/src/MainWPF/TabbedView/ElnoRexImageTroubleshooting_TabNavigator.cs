/*
 * Opens or refocuses an image troubleshooting tab, one for each ElnoRex name. A matching tab is
 * focused. Otherwise a resolved view model gets a close button, the tabbed view and its parent
 * window, and is added under the key before SetApp is awaited with the app and the name.
 */
using System;
using System.Threading.Tasks;
using DalbeZo.Views.ElnoRex.ElnoRexImageTroubleshooting;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class ElnoRexImageTroubleshooting_TabNavigator
    {
        readonly IServiceProvider serviceProvider;
        public ElnoRexImageTroubleshooting_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public async Task DisplayElnoRexElnoRexImageTroubleshooting(TabbedView_ViewModel tabbedView, string elnoRexName)
        {
            // For example, the name "X" gives the key "ElnoRex Image ImageTroubleshooting - X", so
            // a call for another name opens a separate tab.
            var screenID = "ElnoRex Image ImageTroubleshooting - " + elnoRexName;

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
            }
            else
            {
                //create new
                var viewModel = serviceProvider.GetRequiredService<ElnoRexImageTroubleshooting_ViewModel>();
                viewModel.ShowTabCloseButton = true;
                viewModel.TabbedView = tabbedView;
                viewModel.ParentWindow = tabbedView.ParentWindow;
                tabbedView.AddDocument(viewModel, screenID);
                await viewModel.SetApp(tabbedView.App, elnoRexName);
            }
            return;
        }
    }
}
