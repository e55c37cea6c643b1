/*
 * Code-behind for a WPF user control; the constructor just runs InitializeComponent on its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.JD.MyJohnDeereBrowser
{
	public partial class MyJohnDeere_Browser_View_Farm_Field : UserControl
	{
		public MyJohnDeere_Browser_View_Farm_Field()
		{
			this.InitializeComponent();
		}
	}
}
