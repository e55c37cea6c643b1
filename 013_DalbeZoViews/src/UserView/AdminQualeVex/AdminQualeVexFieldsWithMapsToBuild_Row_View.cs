/*
 * Code-behind for a row control in the fields-with-maps-to-build list; the constructor only loads
 * its XAML through InitializeComponent.
 */
using System.Windows.Controls;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.UserView.AdminQualeVex;

/// <summary>
/// Interaction logic for AdminQualeVexFieldsWithMapsToBuild_Row_View.xaml
/// </summary>
public partial class AdminQualeVexFieldsWithMapsToBuild_Row_View : UserControl
{
	public AdminQualeVexFieldsWithMapsToBuild_Row_View()
	{
		InitializeComponent();
	}
}
