/*
 * Opens the equipment screen for a farm as a tab, or focuses the open tab whose ID carries the
 * same farm ID.
 */
using DalbeZo.Views.FarmView.FarmEquipmentWPF;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class FarmEquipmentWPFView_TabNavigator
    {
        private IServiceProvider serviceProvider;

        public FarmEquipmentWPFView_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }
        public void DisplayFarmEquipmentView(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
        {
            // For example, FarmID 5 gives "FarmEquipmentWPFView 5".
            var screenID = $"FarmEquipmentWPFView {farm.FarmID}";
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            var viewModel = this.serviceProvider.GetRequiredService<FarmEquipmentWPF_View_ViewModel>();
            viewModel.TabbedView = tabbedView;
            // Load receives only the farm; unlike most navigators here, the app is not passed to
            // the view model.
            viewModel.Load(farm);
            tabbedView.AddDocument(viewModel, screenID);

        }
    }
}
