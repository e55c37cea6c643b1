/*
 * Opens the blends screen for one farm as a tab. The tab is keyed by farm ID, so each farm gets
 * its own tab, and reopening a farm already shown just focuses it.
 */
using DalbeZo.Views.FarmView.FarmBlends;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class FarmBlends_TabNavigator
    {
        private IServiceProvider serviceProvider;

        public FarmBlends_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }
        public void DisplayBlends(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
        {
            // For a farm whose FarmID is 42 the ID is "Blends 42". Later calls must build the same
            // string for the existing-tab check to match.
            var screenID = $"Blends {farm.FarmID}";
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            var parameterViewModel = this.serviceProvider.GetRequiredService<FarmBlends_ViewModel>();
            parameterViewModel.TabbedView = tabbedView;
            parameterViewModel.SetFarm(tabbedView.App, farm);
            tabbedView.AddDocument(parameterViewModel, screenID);

        }

    }
}
