/*
 * Shows the given soil survey polygons on a map in a new tab. The map view model is resolved,
 * linked to the host tab view, given the app and polygon list through SetApp, then added.
 */
using DalbeZo.Views.SoilSurvey.SoilSurveyMap;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[CropRecordsPCL.SRDISingleton]
	public class SoilSurveysOnMapView_TabNavigator
	{
		IServiceProvider ServiceProvider;

		public SoilSurveysOnMapView_TabNavigator(IServiceProvider serviceProvider, CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
		{
			this.ServiceProvider = serviceProvider;
		}

		public void DisplaySoilSurveysOnMapView(TabbedView_ViewModel tabbedView, List<SoilSurveyMap_SoilSurveyPolygon> polygons)
		{
			var vm = ServiceProvider.GetRequiredService<SoilSurveyMapView_ViewModel>();
			vm.TabbedView = tabbedView;

			// The polygon list is handed over as is; no copy is made here.
			vm.SetApp(tabbedView.App, polygons);
			tabbedView.AddDocument(vm);
		}

	}
}
