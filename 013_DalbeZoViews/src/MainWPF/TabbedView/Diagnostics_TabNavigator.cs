/*
 * Opens the diagnostics screen by resolving its view model from the service provider and adding it
 * to the tabbed view with a null screen ID and no existence check.
 */
using DalbeZo.Views.Main;
using DalbeZo.Views.Main.DiagnosticSystemInformation;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[SRDISingleton]
	public class Diagnostics_TabNavigator
	{
		private readonly IServiceProvider _serviceProvider;

		public Diagnostics_TabNavigator(IServiceProvider serviceProvider)
		{
			_serviceProvider = serviceProvider;
		}

		public void Display_Diagnostics(TabbedView_ViewModel tabbedView)
		{
			var screenView_ViewModel = _serviceProvider.GetRequiredService<Diagnostics_ViewModel>();
			// Only TabbedView is set; unlike the other navigators in this folder, no SetApp call
			// is made.
			screenView_ViewModel.TabbedView = tabbedView;
			tabbedView.AddDocument(screenView_ViewModel, null);

			return;
		}
	}
}
