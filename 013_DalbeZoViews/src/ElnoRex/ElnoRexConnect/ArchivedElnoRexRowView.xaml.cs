/*
 * Code-behind for an archived-row view that loads its markup and applies the app theme.
 */
using System.Windows.Controls;
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.ElnoRex.ElnoRexConnect
{
	public partial class ArchivedElnoRexRowView : UserControl
	{
		public ArchivedElnoRexRowView()
		{
			InitializeComponent();
			ApplicationThemeManager.Apply(this);
		}
	}
}
