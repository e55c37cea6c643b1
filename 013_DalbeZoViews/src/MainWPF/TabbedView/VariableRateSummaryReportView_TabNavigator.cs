/*
 * Opens the variable rate summary report for a farm, reusing an open tab keyed by the farm ID.
 * Otherwise the resolved view model is initialized and added under that key.
 */
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[CropRecordsPCL.SRDISingleton]
	public class VariableRateSummaryReportView_TabNavigator
	{
		private IServiceProvider ServiceProvider;

		public VariableRateSummaryReportView_TabNavigator(IServiceProvider serviceProvider)
		{
			ServiceProvider = serviceProvider;
		}

		public void DisplayVariableRateSummaryReportView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Farm_Desktop farm)
		{
			string unq = $"VariableRateSummaryReportView {farm.FarmID}";

			if (tabbedView.ScreenAlreadyExists(unq))
			{
				tabbedView.FocusTab(unq);
				return;
			}

			var vm = ServiceProvider.GetRequiredService<DalbeZo.Views.Reports.VariableRateSummaryReportWPF.VariableRateSummaryReport_ViewModel>();
			vm.TabbedView = tabbedView;

			// This navigator always passes null as the second SetApp argument.
			vm.SetApp(farm, null);
			tabbedView.AddDocument(vm, unq);
		}
	}
}
