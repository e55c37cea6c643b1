/*
 * Opens the system information screen as a tab, or focuses it if one already exists. The fixed key
 * "SystemInformation" is checked first; otherwise a view model from the service provider is linked
 * to the tabbed view and its App and added under that key.
 */
using System;
using CropRecordsPCL;
using DalbeZo.Views.Main.DiagnosticSystemInformation;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[SRDISingleton]
	public class DiagnosticSystemInformationView_TabNavigator
	{
		private readonly IServiceProvider _serviceProvider;

		public DiagnosticSystemInformationView_TabNavigator(IServiceProvider serviceProvider)
		{
			_serviceProvider = serviceProvider;
		}

		public void DisplayDiagnosticSystemInformationView(TabbedView_ViewModel tabbedView)
		{
			string screenId = "SystemInformation";

			if (tabbedView.ScreenAlreadyExists(screenId))
			{
				tabbedView.FocusTab(screenId);
				return;
			}

			// GetRequiredService throws if the view model type has not been registered.
			var screenView_ViewModel = _serviceProvider.GetRequiredService<DiagnosticSystemInformationView_ViewModel>();
			screenView_ViewModel.TabbedView = tabbedView;
			screenView_ViewModel.SetApp(tabbedView.App);
			tabbedView.AddDocument(screenView_ViewModel, screenId);
		}
	}
}
