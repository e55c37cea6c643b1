/*
 * Code-behind for a WPF user control that does nothing beyond loading its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.JD.MyJohnDeereBrowser
{
	public partial class MyJohnDeere_Browser_View_Machine : UserControl
	{
		public MyJohnDeere_Browser_View_Machine()
		{
			this.InitializeComponent();
		}
	}
}
