/*
 * Opens the yield potential program editor for a crop planting as a tab, and reuses an existing
 * tab when one already shows that planting for this device user. The method builds a screen key
 * from the user and planting IDs and focuses the matching tab if there is one. Otherwise it
 * resolves a fresh editor view model, loads the planting into it, and then adds it as a document.
 */
using DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor;
using CropRecordsPCL.Models;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton]
    public class YieldPotentialProgramEditor_TabNavigator
    {
        private IServiceProvider app;
        private CropRecordsClientDB.ClientDeviceUser clientDeviceUser;

        public YieldPotentialProgramEditor_TabNavigator(IServiceProvider serviceProvider, CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
        {
            app = serviceProvider;
            this.clientDeviceUser = clientDeviceUser;
        }
        public async Task DisplayYieldPotentialProgramEditor(TabbedView_ViewModel tabbedView, CropRecordsPCL.Models.ICropPlanting cropPlanting, DalbeZo.Views.YieldPotentialProgram.FarmYPPOverview.FarmYPPOverview_View_CropPlanting_ViewModel? overviewRow = null)
        {
            // For user 7 and planting 42 the key is "YieldPotentialProgramEditor 7 42", so each
            // planting gets at most one editor tab per user.
            var screenID = $"YieldPotentialProgramEditor {clientDeviceUser.ClientDeviceUserID} {cropPlanting.CropPlantingID}";
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
            }
            else
            {
                var viewModel = app.GetRequiredService<YieldPotentialProgramEditor_ViewModel>();
                viewModel.TabbedView = tabbedView;
                // The planting is loaded before AddDocument, so the tab appears only once loading
                // has finished.
                await viewModel.SetCropPlanting(cropPlanting, overviewRow);
                tabbedView.AddDocument(viewModel, screenID);
            }
        }
    }
}
