/*
 * Code-behind for the file row view; it only loads its XAML layout.
 */
using Xceed.Wpf.Toolkit;
using System.Reactive.Linq;
using CropRecordsWPF;

namespace DalbeZo.Views.FieldView.FieldFiles
{
	public partial class FieldFiles_File_View : System.Windows.Controls.UserControl
	{
		public FieldFiles_File_View()
		{
			InitializeComponent();
		}
	}

}
