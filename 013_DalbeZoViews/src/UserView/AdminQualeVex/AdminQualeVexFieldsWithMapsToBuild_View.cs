/*
 * Code-behind for the fields-with-maps-to-build list control; the constructor only loads the XAML
 * markup via InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsPCL.Helper;

namespace DalbeZo.Views.UserView.AdminQualeVex;

/// <summary>
/// Interaction logic for AdminQualeVexFieldsWithMapsToBuild_View.xaml
/// </summary>
public partial class AdminQualeVexFieldsWithMapsToBuild_View : UserControl
{
	public AdminQualeVexFieldsWithMapsToBuild_View()
	{
		InitializeComponent();
	}
}
