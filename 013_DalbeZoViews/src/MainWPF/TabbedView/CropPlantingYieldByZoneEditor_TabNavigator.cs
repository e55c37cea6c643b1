/*
 * Opens the yield-by-zone editor for one crop planting as a tab, or focuses the tab already open
 * for it. The screen ID combines the injected user's ClientDeviceUserID with the planting's
 * CropPlantingID. When no tab has that ID, a view model is resolved from the container, linked to
 * the tabbed view, loaded with the planting and added under the ID.
 */
using DalbeZo.Views.YieldPotentialProgram.CropPlantingYieldByZoneEditor;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;
using CropRecordsPCL.Models;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class CropPlantingYieldByZoneEditor_TabNavigator
    {
        private IServiceProvider serviceProvider;
        private IClientDeviceUser clientDeviceUser;
        
        public CropPlantingYieldByZoneEditor_TabNavigator(IServiceProvider serviceProvider, IClientDeviceUser clientDeviceUser)
        {
            this.serviceProvider = serviceProvider;
            this.clientDeviceUser = clientDeviceUser;
        }
        
        public async Task DisplayCropPlantingYieldByZoneEditor(TabbedView_ViewModel tabbedView, ICropPlanting cropPlanting)
        {
            // User 7 opening planting 42 gives "CropPlantingYieldByZoneEditor 7 42", so another
            // user on the same planting gets a separate tab.
            string screenID = $"CropPlantingYieldByZoneEditor {this.clientDeviceUser.ClientDeviceUserID} {cropPlanting.CropPlantingID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            CropPlantingYieldByZoneEditor_ViewModel viewModel = this.serviceProvider.GetRequiredService<CropPlantingYieldByZoneEditor_ViewModel>();
            viewModel.TabbedView = tabbedView;

            // This is awaited before AddDocument, so the tab appears only after loading finishes,
            // and no tab is added if SetCropPlanting throws.
            await viewModel.SetCropPlanting(cropPlanting);

            tabbedView.AddDocument(viewModel, screenID);
        }
        
    }
}
