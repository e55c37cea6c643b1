/*
 * Opens the farm-level mapping logistics screen, with one tab per combination of user, company,
 * grower and farm. A matching key focuses the existing tab. Otherwise a view model from the
 * service provider receives the App, company, grower and farm and is added.
 */
using DalbeZo.Views.Mapping;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class MappingLogisticsView_TabNavigator
    {
        private readonly IServiceProvider _serviceProvider;
        ClientDeviceUser _clientDeviceUser;

        public MappingLogisticsView_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }


        public void DisplayMappingLogisticsView(TabbedView_ViewModel tabbedView, Company company, Company grower, Farm_Desktop farm)
        {
            // User 3, company 5, grower 9 and farm 12 give "MappingLogisticsView 3 5 9 12". This
            // never equals a field-level key, which has its own prefix and an extra ID.
            string screenId = $"MappingLogisticsView {_clientDeviceUser.ClientDeviceUserID} {company.CompanyID} {grower.CompanyID} {farm.FarmID}";

            if (tabbedView.ScreenAlreadyExists(screenId))
            {
                tabbedView.FocusTab(screenId);
                return;
            }

            var screenView_ViewModel = _serviceProvider.GetRequiredService<MappingLogistics_View_ViewModel>();
            screenView_ViewModel.TabbedView = tabbedView;
            // The injected user is used only for the key; it is not passed to the view model.
            screenView_ViewModel.SetApp(tabbedView.App, company, grower, farm);
            tabbedView.AddDocument(screenView_ViewModel, screenId);
        }
    }
}
