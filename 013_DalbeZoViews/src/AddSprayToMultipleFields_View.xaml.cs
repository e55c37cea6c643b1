/*
 * Code-behind for a WPF user control; the constructor only loads its XAML layout, and no other
 * logic runs here.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using DalbeZo.Views;

namespace DalbeZo.Views;

/// <summary>
/// Interaction logic for AddSprayToMultipleFields_View.xaml
/// </summary>
public partial class AddSprayToMultipleFields_View : UserControl
{
	public AddSprayToMultipleFields_View()
	{
		this.InitializeComponent();
	}
}
