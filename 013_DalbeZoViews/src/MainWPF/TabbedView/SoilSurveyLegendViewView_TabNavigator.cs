/*
 * Opens a soil survey legend tab for a chart type. The view model is built directly, linked to the
 * host, then loaded with the host's app and chart type before being added.
 */
using DalbeZo.Views.ShapeFileView.ShapeFile_DBF;
using DalbeZo.Views.SoilSurvey.SoilSurveyViewerControl;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[CropRecordsPCL.SRDISingleton]
	public class SoilSurveyLegendViewView_TabNavigator
	{
		public void DisplaySoilSurveyLegendViewView(TabbedView_ViewModel tabbedView, string chartType)
		{
			var vm = new SoilSurveyLegendView_ViewModel { TabbedView = tabbedView };
			vm.Load(tabbedView.App, chartType);

			tabbedView.AddDocument(vm, null);
		}
	}
}
