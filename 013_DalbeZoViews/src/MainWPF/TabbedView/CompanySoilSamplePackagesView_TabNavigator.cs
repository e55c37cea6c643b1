/*
 * Opens company soil sample packages in a new tab, initialized with the host's app and company.
 */
using DalbeZo.Views.SoilSampling.CompanySoilSamplePackagesScreen;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[CropRecordsPCL.SRDISingleton]
	public class CompanySoilSamplePackagesView_TabNavigator
	{
		public void DisplayCompanySoilSamplePackagesView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company)
		{
			// Built with new rather than the service provider, so nothing is injected into it.
			var vm = new CompanySoilSamplePackages_View_ViewModel();
			vm.TabbedView = tabbedView;

			vm.SetApp(tabbedView.App, company);
			tabbedView.AddDocument(vm);
		}
	}
}
