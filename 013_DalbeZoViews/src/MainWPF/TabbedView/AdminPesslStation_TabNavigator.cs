/*
 * Opens the admin station screen for one location ID as a tab keyed by that ID alone. An existing
 * tab is focused; otherwise a resolved view model is linked to the tabbed view, added under the
 * key, and then loaded with the location ID and station ID.
 */
using System;
using DalbeZo.Views.UserView.AdminQualeVex;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;


namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class AdminPesslStation_TabNavigator
    {
        private IServiceProvider _serviceProvider;

        public AdminPesslStation_TabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }



        public void DisplayAdminPesslStation(TabbedView_ViewModel tabbedView, Guid pesslLocationsID, string stationID)
        {
            // Neither the station ID nor the device ID is in the key, so two calls with one
            // location ID but different station IDs share a tab.
            string screenID = $"DisplayAdminPesslAStation {pesslLocationsID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            AdminPesslStation_ViewModel viewModel = _serviceProvider.GetRequiredService<AdminPesslStation_ViewModel>();
            viewModel.TabbedView = tabbedView;
            tabbedView.AddDocument(viewModel, screenID);
            viewModel.LoadData(pesslLocationsID, stationID);
        }


    }
}
