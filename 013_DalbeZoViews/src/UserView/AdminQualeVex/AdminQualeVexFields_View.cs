/*
 * Code-behind for the fields list control; its constructor just loads the XAML with
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsPCL.Helper;

namespace DalbeZo.Views.UserView.AdminQualeVex;

/// <summary>
/// Interaction logic for AdminQualeVexFields_View.xaml
/// </summary>
public partial class AdminQualeVexFields_View : UserControl
{
	public AdminQualeVexFields_View()
	{
		InitializeComponent();
	}
}
