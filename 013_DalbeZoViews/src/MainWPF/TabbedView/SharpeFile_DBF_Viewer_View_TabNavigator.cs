/*
 * Opens a DBF file viewer tab for the given path. TabbedView is set in the initializer, before
 * SetDBFFile receives the path.
 */
using DalbeZo.Views.ShapeFileView.ShapeFile_DBF;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[CropRecordsPCL.SRDISingleton]
	public class SharpeFile_DBF_Viewer_View_TabNavigator
	{
		public void Display_DBF_Viewer(TabbedView_ViewModel tabbedView, string filePath)
		{
			var vm = new ShapeFile_DBF_ViewModel { TabbedView = tabbedView };
			vm.SetDBFFile(filePath);

			tabbedView.AddDocument(vm, null);
		}
	}
}
