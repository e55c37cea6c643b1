/*
 * Opens the mapping logistics screen for one field, with one tab per combination of user, company,
 * grower, farm and field. An existing tab is focused. Otherwise a view model from the service
 * provider is linked to the tabbed view and given the App and the four objects.
 */
using DalbeZo.Views.Mapping;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class MappingLogisticsView_Field_TabNavigator
    {
        private readonly IServiceProvider _serviceProvider;
        ClientDeviceUser _clientDeviceUser;

        public MappingLogisticsView_Field_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }


        public void DisplayMappingLogisticsViewField(TabbedView_ViewModel tabbedView, Company company, Company grower, Farm_Desktop farm, Field field)
        {
            // User 3, company 5, grower 9, farm 12 and field 40 give "MappingLogisticsViewField 3
            // 5 9 12 40". A null company, grower, farm or field throws here.
            string screenId = $"MappingLogisticsViewField {_clientDeviceUser.ClientDeviceUserID} {company.CompanyID} {grower.CompanyID} {farm.FarmID} {field.FieldID}";

            if (tabbedView.ScreenAlreadyExists(screenId))
            {
                tabbedView.FocusTab(screenId);
                return;
            }

            var screenView_ViewModel = _serviceProvider.GetRequiredService<MappingLogistics_View_Field_ViewModel>();
            screenView_ViewModel.TabbedView = tabbedView;
            // The grower is another Company object, passed in its own position after the company.
            screenView_ViewModel.SetApp(tabbedView.App, company, grower, farm, field);
            tabbedView.AddDocument(screenView_ViewModel, screenId);
        }
    }
}
