/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views;

public partial class AddSprayToMultipleFields_Product_View : UserControl
{
	public AddSprayToMultipleFields_Product_View()
	{
		this.InitializeComponent();
	}
}
