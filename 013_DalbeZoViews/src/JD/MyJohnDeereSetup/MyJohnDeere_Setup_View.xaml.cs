/*
 * Code-behind for a WPF user control that only builds its XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.JD.MyJohnDeereSetup
{
	public partial class MyJohnDeere_Setup_View : UserControl
	{
		public MyJohnDeere_Setup_View()
		{
			this.InitializeComponent();
		}
	}
}
