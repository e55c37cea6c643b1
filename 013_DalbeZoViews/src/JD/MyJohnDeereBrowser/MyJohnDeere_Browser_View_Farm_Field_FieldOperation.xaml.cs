/*
 * Code-behind for a WPF user control with no logic beyond loading its XAML markup.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.JD.MyJohnDeereBrowser
{
	public partial class MyJohnDeere_Browser_View_Farm_Field_FieldOperation : UserControl
	{
		public MyJohnDeere_Browser_View_Farm_Field_FieldOperation()
		{
			this.InitializeComponent();
		}
	}
}
