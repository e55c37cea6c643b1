/*
 * Code-behind for a WPF user control; its constructor only calls InitializeComponent to build its
 * XAML content.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.JD.MyJohnDeereBrowser
{
	public partial class MyJohnDeere_Browser_View_Farm_Field_MapLayerSummary_MapLayer : UserControl
	{
		public MyJohnDeere_Browser_View_Farm_Field_MapLayerSummary_MapLayer()
		{
			this.InitializeComponent();
		}
	}
}
