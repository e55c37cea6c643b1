/*
 * Code-behind for a row control of the recently processed requests list; the constructor only
 * loads its XAML through InitializeComponent.
 */
using System.Windows.Controls;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.UserView.AdminQualeVex;

/// <summary>
/// Interaction logic for AdminQualeVexRecentlyProcessedRequests_Row_View.xaml
/// </summary>
public partial class AdminQualeVexRecentlyProcessedRequests_Row_View : UserControl
{
	public AdminQualeVexRecentlyProcessedRequests_Row_View()
	{
		InitializeComponent();
	}
}
