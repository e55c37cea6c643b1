/*
 * Code-behind for a WPF user control; its only work is the InitializeComponent call that builds
 * the XAML-defined layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.JD.MyJohnDeereBrowser
{
	public partial class MyJohnDeere_Browser_View_Farm_Field_FieldOperationMeasurementType : UserControl
	{
		public MyJohnDeere_Browser_View_Farm_Field_FieldOperationMeasurementType()
		{
			this.InitializeComponent();
		}
	}
}
