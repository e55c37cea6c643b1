/*
 * Opens the company logistics Rx report in a new tab. The view model comes from the service
 * provider, is linked to the host tab view and initialized, then added as a document.
 */
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[CropRecordsPCL.SRDISingleton]
	public class CompanyLogisticsRxReport_TabNavigator
	{
		private IServiceProvider ServiceProvider;

		public CompanyLogisticsRxReport_TabNavigator(IServiceProvider serviceProvider)
		{
			ServiceProvider = serviceProvider;
		}

		public void DisplayLogisticsRxReportView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company, CropRecordsClientDB.Farm_Desktop farm, string season)
		{
			var vm = ServiceProvider.GetRequiredService<DalbeZo.Views.RxandReportsLogistics.CompanyLogisticsRxReportScreen.CompanyLogisticsRxReport_View_ViewModel>();

			vm.TabbedView = tabbedView;
			// SetApp takes season before farm, unlike this method's parameter order.
			vm.SetApp(tabbedView.App, company, season, farm);
			tabbedView.AddDocument(vm);
		}
	}
}
