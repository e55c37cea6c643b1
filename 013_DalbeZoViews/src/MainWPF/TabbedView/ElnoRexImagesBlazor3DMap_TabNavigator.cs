/*
 * Opens or refocuses a 3D map of ElnoRex images, one tab for each field. A new view model gets the
 * close-button choice, the tabbed view and its parent window. Setup is called with the app before
 * the tab is added, and afterwards the farm, field and optional date are loaded asynchronously.
 */
using System;
using System.Threading.Tasks;
using DalbeZo.Views.ElnoRexImagesBlazor3DMap;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class ElnoRexImagesBlazor3DMap_TabNavigator
    {
        private readonly IServiceProvider serviceProvider;

        public ElnoRexImagesBlazor3DMap_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public async Task DisplayElnoRexImagesBlazor3DMap(TabbedView_ViewModel tabbedView,
            string elnoRexName, Guid farmId, Guid fieldId, DateTime? operationDate = null, bool showTabCloseButton = true)
        {
            // Only fieldId forms the key. A later call for the same field with another farmId or
            // operationDate focuses the open tab and does not pass those values on.
            var screenID = "ElnoRexImagesBlazor3D " + fieldId;

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
            }
            else
            {
                var viewModel = serviceProvider.GetRequiredService<ElnoRexImagesBlazor3DMapViewModel>();
                viewModel.ShowTabCloseButton = showTabCloseButton;
                viewModel.TabbedView = tabbedView;
                viewModel.ParentWindow = tabbedView.ParentWindow;
                // Setup is synchronous and runs before AddDocument, with false as its second
                // argument. The data load in InitializeWithFarmAndField is awaited only after the
                // tab has been added.
                viewModel.Setup(tabbedView.App, false);
                tabbedView.AddDocument(viewModel, screenID);
                await viewModel.InitializeWithFarmAndField(farmId, fieldId, operationDate);
            }
        }
    }
}
