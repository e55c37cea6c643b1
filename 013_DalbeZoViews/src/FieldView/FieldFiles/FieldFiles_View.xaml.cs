/*
 * Code-behind for the field files view; it only loads its XAML layout.
 */
using CropRecordsWPF;
using Wpf.Ui.Controls;
using Xceed.Wpf.Toolkit;

namespace DalbeZo.Views.FieldView.FieldFiles
{
	public partial class FieldFiles_View : System.Windows.Controls.UserControl
	{
		public FieldFiles_View()
		{
			InitializeComponent();
		}
	}

}
