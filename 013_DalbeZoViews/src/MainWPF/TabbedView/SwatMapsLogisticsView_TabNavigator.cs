using System;
using DalbeZo.Views.SwatMapsLogistics;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class SwatMapsLogisticsView_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;

        public SwatMapsLogisticsView_TabNavigator(IServiceProvider serviceProvider, CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }

        /// <summary>
        /// Opens the SWAT maps logistics screen at farm level, keyed by the client device user,
        /// company, grower and farm IDs. A matching tab is focused; otherwise a resolved view model
        /// receives the three records and is added.
        /// </summary>
        public void DisplaySwatMapsLogisticsView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company,
                                                            CropRecordsClientDB.Company grower, CropRecordsClientDB.Farm_Desktop farm
                                                            )
        {
            // The prefix differs from the field-level navigator's, so a farm tab and a field tab
            // for the same farm never share a key. All three records must be non-null for their
            // IDs to be read.
            var screenIdentifier = $"SwatMapsLogisticsView {_clientDeviceUser.ClientDeviceUserID} {company.CompanyID} {grower.CompanyID} {farm.FarmID}";
            if (tabbedView.ScreenAlreadyExists(screenIdentifier))
            {
                tabbedView.FocusTab(screenIdentifier);
                return;
            }

            var screen = _serviceProvider.GetRequiredService<SwatMapsLogisticsView_ViewModel>();
            screen.TabbedView = tabbedView;
            screen.SetApp(company, grower, farm);
            tabbedView.AddDocument(screen, screenIdentifier);

        }
    }
}
