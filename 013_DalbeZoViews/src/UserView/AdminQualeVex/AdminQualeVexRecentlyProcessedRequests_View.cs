/*
 * Code-behind for the recently processed requests list control; the constructor only loads its
 * XAML via InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsPCL.Helper;

namespace DalbeZo.Views.UserView.AdminQualeVex;

/// <summary>
/// Interaction logic for AdminQualeVexRecentlyProcessedRequests_View.xaml
/// </summary>
public partial class AdminQualeVexRecentlyProcessedRequests_View : UserControl
{
	public AdminQualeVexRecentlyProcessedRequests_View()
	{
		InitializeComponent();
	}
}
