/*
 * Opens two per-farm screens as tabs: the farm's YPP overview and the YPP farm report editor. Both
 * build a screen ID from the injected user's ClientDeviceUserID and the FarmID, and focus an
 * existing tab with that ID. Otherwise they resolve a fresh view model, attach the tabbed view,
 * load the farm and add the tab under the ID. The two ID prefixes differ, so the overview and the
 * report editor for one farm open as separate tabs.
 */
using DalbeZo.Views.YieldPotentialProgram.FarmYPPOverview;
using DalbeZo.Views.YieldPotentialProgram.FarmYPPReport;
using CropRecordsPCL.Models;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    /// <summary>
    /// The scree for a farm's YPP Overview
    /// </summary>
    [CropRecordsPCL.SRDISingleton()]
    public class FarmYPPOverview_TabNavigator
    {
        private IServiceProvider serviceProvider;
        private IClientDeviceUser clientDeviceUser;
        
        public FarmYPPOverview_TabNavigator(IServiceProvider serviceProvider, IClientDeviceUser clientDeviceUser)
        {
            this.serviceProvider = serviceProvider;
            this.clientDeviceUser = clientDeviceUser;
        }

        public async Task DisplayFarmYPPOverview(TabbedView_ViewModel tabbedView, IFarm farm)
        {
            string screenID = $"FarmYPPOverview {this.clientDeviceUser.ClientDeviceUserID} {farm.FarmID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            FarmYPPOverview_ViewModel viewModel = this.serviceProvider.GetRequiredService<FarmYPPOverview_ViewModel>();
            viewModel.TabbedView = tabbedView;

            // This is awaited, so the overview tab is added only once loading completes, and not
            // at all if Load throws.
            await viewModel.Load(farm);

            tabbedView.AddDocument(viewModel, screenID);
        }

        public void DisplayYieldPotentialProgramFarmReportEditor(TabbedView_ViewModel tabbedView, IFarm farm)
        {
            string screenID = $"YieldPotentialProgramFarmReportEditor {this.clientDeviceUser.ClientDeviceUserID} {farm.FarmID}";
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            YieldPotentialProgramFarmReportEditor_ViewModel viewModel = this.serviceProvider.GetRequiredService<YieldPotentialProgramFarmReportEditor_ViewModel>();
            viewModel.TabbedView = tabbedView;

            // Load is called here without await, and the tab is added as soon as the call returns.
            viewModel.Load(farm);

            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
