/*
 * Code-behind for the edit flyout that loads its markup and applies the app theme.
 */
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.ElnoRex.ElnoRexConnect
{
	public partial class EditElnoRexFlyoutView
	{
		public EditElnoRexFlyoutView()
		{
			InitializeComponent();
			ApplicationThemeManager.Apply(this);
		}
	}
}
