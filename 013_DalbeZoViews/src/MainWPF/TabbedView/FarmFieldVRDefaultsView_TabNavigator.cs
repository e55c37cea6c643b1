/*
 * Opens the variable rate defaults screen for a whole farm in a tab. If a tab with the farm's
 * screen ID is already open, it is focused and the method returns. Otherwise a view model from the
 * container is given the tabbed view and the farm and is added under that ID.
 */
using DalbeZo.Views.VariableRate.FarmFieldVRDefaults;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class FarmFieldVRDefaultsView_TabNavigator
    {
        private IServiceProvider serviceProvider;
        
        public FarmFieldVRDefaultsView_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }
     
        public void DisplayFarmFieldVRDefaults(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
        {
            // The ID holds FarmID only, so farm 5 always maps to "FarmFieldVRDefaults 5" whichever
            // user opens it.
            string screenID = $"FarmFieldVRDefaults {farm.FarmID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            FarmFieldVRDefaultsView_ViewModel viewModel = this.serviceProvider.GetRequiredService<FarmFieldVRDefaultsView_ViewModel>();
            viewModel.TabbedView = tabbedView;

            viewModel.SetFarm(farm);
            
            tabbedView.AddDocument(viewModel, screenID);
        }

    }
}
