/*
 * Opens a shapefile viewer tab for the given path. The view model is built directly, with
 * TabbedView set before SetShpFile receives the path.
 */
using DalbeZo.Views.ShapeFileView.ShapeFile_DBF;
using DalbeZo.Views.ShapeFileView.ShapeFile_Viewer;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[CropRecordsPCL.SRDISingleton]
	public class SharpeFile_Viewer_View_TabNavigator
	{
		public void Display_SHP_Viewer(TabbedView_ViewModel tabbedView, string filePath)
		{
			var vm = new ShapeFile_Viewer_ViewModel { TabbedView = tabbedView };
			vm.SetShpFile(filePath);

			tabbedView.AddDocument(vm, null);
		}
	}
}
