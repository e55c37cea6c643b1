/*
 * Opens a company's mapping stats for a season. The view model comes from the service provider and
 * receives the App, company and season string.
 */
using DalbeZo.Views.Mapping.MappingStatsScreen;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class MappingStatsView_TabNavigator
    {
        private readonly IServiceProvider _serviceProvider;

        public MappingStatsView_TabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }


        public void DisplayCompanyMappingStatsView(TabbedView_ViewModel tabbedView, Company company, string season)
        {
            var screenView_ViewModel = _serviceProvider.GetRequiredService<MappingStats_View_ViewModel>();
            screenView_ViewModel.TabbedView = tabbedView;
            screenView_ViewModel.SetApp(tabbedView.App, company, season);
            // There is no key and no existence check, so this method never focuses an existing
            // stats tab.
            tabbedView.AddDocument(screenView_ViewModel, null);
        }
    }
}
