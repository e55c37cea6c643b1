/*
 * Opens the SWAT maps logistics screen for one field. The tab key is made from the client device
 * user, company, grower, farm and field IDs, so each distinct combination gets its own tab. A
 * matching open tab is focused; otherwise a resolved view model gets the tabbed view and the four
 * records, then is added.
 */
using System;
using DalbeZo.Views.SwatMapsLogistics;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class SwatMapsLogisticsView_Field_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;

        public SwatMapsLogisticsView_Field_TabNavigator(IServiceProvider serviceProvider, CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }

        public void DisplaySwatMapsLogisticsViewField(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company,
                                                            CropRecordsClientDB.Company grower, CropRecordsClientDB.Farm_Desktop farm,
                                                            CropRecordsClientDB.Field field)
        {
            // Company, grower, farm and field must all be non-null, because their IDs are read
            // here. The same field reached under a different grower gives a different key and so
            // opens a second tab.
            var screenIdentifier = $"SwatMapsLogisticsViewField {_clientDeviceUser.ClientDeviceUserID} {company.CompanyID} {grower.CompanyID} {farm.FarmID} {field.FieldID}";
            if (tabbedView.ScreenAlreadyExists(screenIdentifier))
            {
                tabbedView.FocusTab(screenIdentifier);
                return;
            }

            var screen = _serviceProvider.GetRequiredService<SwatMapsLogisticsView_Field_ViewModel>();
            screen.TabbedView = tabbedView;
            screen.SetField(company, grower, farm, field);
            tabbedView.AddDocument(screen, screenIdentifier);

        }
    }
}
