/*
 * Opens or refocuses the one default-crops tab for an ElnoRex AI model. A matching tab is focused.
 * Otherwise a resolved view model gets a close button, the tabbed view and its parent window, and
 * is added under the fixed key before SetApp is awaited with the model.
 */
using System;
using System.Threading.Tasks;
using DalbeZo.Views.ElnoRex.ElnoRexModelDefaultCrops;
using CropRecordsPCL;
using CropRecordsPCL.Models.ElnoRex;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class ElnoRexModelDefaultCrops_TabNavigator
    {
        readonly IServiceProvider serviceProvider;

        public ElnoRexModelDefaultCrops_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public async Task DisplayElnoRexModelDefaultCrops(TabbedView_ViewModel tabbedView, ElnoRexAiModel model)
        {
            //find tab so we can reuse one
            var screenID = "SWAT CAM Model Default Crops";

            // The key is the same for every model, so calling for a second model while the tab is
            // open only focuses it and does not apply that model.
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
            }
            else
            {
                //create new
                var viewModel = serviceProvider.GetRequiredService<ElnoRexModelDefaultCrops_ViewModel>();
                viewModel.ShowTabCloseButton = true;
                viewModel.TabbedView = tabbedView;
                viewModel.ParentWindow = tabbedView.ParentWindow;
                tabbedView.AddDocument(viewModel, screenID);
                // SetApp gets only the model; unlike the sibling navigators, tabbedView.App is not
                // passed here.
                await viewModel.SetApp(model);
            }
            return;
        }


    }
}
