/*
 * Opens VR zone reports for a farm, one tab per farm. An open tab with the farm key gets focus;
 * otherwise a resolved view model is initialized with the farm and added under that key.
 */
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[CropRecordsPCL.SRDISingleton]
	public class VRZoneReportsWPF_TabNavigator
	{
		private IServiceProvider ServiceProvider;

		public VRZoneReportsWPF_TabNavigator(IServiceProvider serviceProvider)
		{
			ServiceProvider = serviceProvider;
		}

		public void DisplayVRZoneReportsView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Farm_Desktop farm)
		{
			// Farm must be non-null, since its FarmID is read for the key.
			string unq = $"VRZoneReportView {farm.FarmID}";

			if (tabbedView.ScreenAlreadyExists(unq))
			{
				tabbedView.FocusTab(unq);
				return;
			}

			var vm = ServiceProvider.GetRequiredService<DalbeZo.Views.Reports.VRZoneReportsWPF.VRZoneReportsWPF_ViewModel>();
			vm.TabbedView = tabbedView;

			vm.SetApp(farm);
			tabbedView.AddDocument(vm, unq);
		}
	}
}
