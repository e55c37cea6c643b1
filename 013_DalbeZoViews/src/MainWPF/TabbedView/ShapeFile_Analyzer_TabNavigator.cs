/*
 * Opens the shapefile analyzer in a new tab. Its view model is resolved, linked to the host tab
 * view and initialized with the host's app before it is added.
 */
using DalbeZo.Views.ShapeFileView.ShapeFile_Analyzer;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[CropRecordsPCL.SRDISingleton]
	public class ShapeFile_Analyzer_TabNavigator
	{
		IServiceProvider ServiceProvider;

		public ShapeFile_Analyzer_TabNavigator(IServiceProvider serviceProvider)
		{
			this.ServiceProvider = serviceProvider;
		}

		public void Display_ShapeFileAnlayzer(TabbedView_ViewModel tabbedView)
		{
			var vm = ServiceProvider.GetRequiredService<ShapeFile_Analyzer_ViewModel>();
			vm.TabbedView = tabbedView;

			vm.SetApp(tabbedView.App);
			// No key is given and no existing-tab check is made before adding.
			tabbedView.AddDocument(vm, null);

		}
	}
}
