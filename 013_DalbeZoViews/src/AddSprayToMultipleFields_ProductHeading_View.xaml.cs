/*
 * Code-behind for a WPF user control; the constructor only loads the control's XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views;

public partial class AddSprayToMultipleFields_ProductHeading_View : UserControl
{
	public AddSprayToMultipleFields_ProductHeading_View()
	{
		this.InitializeComponent();
	}
}
