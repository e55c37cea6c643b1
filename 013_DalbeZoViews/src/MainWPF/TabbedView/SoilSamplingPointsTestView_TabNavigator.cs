/*
 * Opens the soil sampling points test view in a new tab, resolved from the service provider and
 * linked to the host tab view.
 */
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[CropRecordsPCL.SRDISingleton]
	public class SoilSamplingPointsTestView_TabNavigator
	{
		IServiceProvider ServiceProvider;

		public SoilSamplingPointsTestView_TabNavigator(IServiceProvider serviceProvider)
		{
			this.ServiceProvider = serviceProvider;
		}

		public void DisplaySoilSamplingPointsTestView(TabbedView_ViewModel tabbedView)
		{
			var vm = ServiceProvider.GetRequiredService<DalbeZo.Views.SoilSampling.SoilSamplingPointsTestView_ViewModel>();
			vm.TabbedView = tabbedView;

			// SetApp takes no arguments, so the host's app is not passed in. No existing-tab check
			// is made.
			vm.SetApp();
			tabbedView.AddDocument(vm, null);
		}
	}
}
