/*
 * Code-behind for a debug user control that builds its XAML content, then applies the current
 * application theme to it.
 */
using System.Windows.Controls;
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.Admin.ElnoRexAdmin
{
	/// <summary>
	/// Interaction logic for ElnoRexDebugView.xaml
	/// </summary>
	public partial class ElnoRexDebugView : UserControl
	{
		public ElnoRexDebugView()
		{
			InitializeComponent();
			ApplicationThemeManager.Apply(this);
		}
	}
}
