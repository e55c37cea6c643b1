/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.JD.MyJohnDeereBrowser
{
	public partial class MyJohnDeere_Browser_View : UserControl
	{
		public MyJohnDeere_Browser_View()
		{
			this.InitializeComponent();
		}
	}
}
