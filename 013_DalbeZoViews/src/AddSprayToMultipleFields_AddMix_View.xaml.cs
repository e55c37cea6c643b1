/*
 * Code-behind for a WPF user control whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views;

public partial class AddSprayToMultipleFields_AddMix_View : UserControl
{
	public AddSprayToMultipleFields_AddMix_View()
	{
		this.InitializeComponent();
	}
}
