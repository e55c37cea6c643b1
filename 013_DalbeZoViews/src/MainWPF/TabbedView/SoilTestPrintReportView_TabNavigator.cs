/*
 * Opens the soil test print report for a farm, one tab per farm. An open tab with the farm key is
 * focused; otherwise a resolved view model is set up and added under it.
 */
using DalbeZo.Views.SoilTests.SoilTestPrintReportWPF;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[CropRecordsPCL.SRDISingleton]
	public class SoilTestPrintReportView_TabNavigator
	{
		IServiceProvider ServiceProvider;

		public SoilTestPrintReportView_TabNavigator(IServiceProvider serviceProvider)
		{
			this.ServiceProvider = serviceProvider;
		}

		public void DisplaySoilTestPrintReportView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Farm_Desktop farm, CropRecordsClientDB.Field field=null)
		{
			// The key ignores the field. A later call for the same farm with a different field
			// only focuses the existing tab, and that field is not used.
			string unq = $"SoilTestReport {farm.FarmID}";

			if (tabbedView.ScreenAlreadyExists(unq))
			{
				tabbedView.FocusTab(unq);
				return;
			}			
			
			SoilTestPrintReport_ViewModel vm = ServiceProvider.GetRequiredService<SoilTestPrintReport_ViewModel>();
			vm.TabbedView = tabbedView;
			
			vm.SetApp(farm, field);
			tabbedView.AddDocument(vm, unq);
		}

	}
}
