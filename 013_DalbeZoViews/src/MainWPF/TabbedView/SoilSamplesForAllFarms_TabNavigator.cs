/*
 * Opens soil samples for all farms of a company, one tab per company. A key from the company ID is
 * checked and an open tab is focused; otherwise a resolved view model is initialized and added
 * under that key.
 */
using DalbeZo.Views.SoilTests.SoilSamplesForAllFarms;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[CropRecordsPCL.SRDISingleton]
	public class SoilSamplesForAllFarms_TabNavigator
	{
		IServiceProvider ServiceProvider;

		public SoilSamplesForAllFarms_TabNavigator(IServiceProvider serviceProvider)
		{
			this.ServiceProvider = serviceProvider;
		}

		public void DisplaySoilSamplesForAllFarmsView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company)
		{
			// Company must be non-null because its ID is read for the key.
			string unq = $"SoilTestPrefixesForAllFarms {company.CompanyID}";

			if (tabbedView.ScreenAlreadyExists(unq))
			{
				tabbedView.FocusTab(unq);
				return;
			}			
			
			var vm = ServiceProvider.GetRequiredService<DalbeZo.Views.SoilTests.SoilSamplesForAllFarms.SoilSamplesForAllFarms_ViewModel>();
			vm.TabbedView = tabbedView;

			vm.SetApp(tabbedView.App, company);
			tabbedView.AddDocument(vm, unq);
		}
	}
}
