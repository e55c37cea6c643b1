/*
 * Code-behind for the SwatGraph view; its menu click handler forwards the clicked tree node to the
 * view model.
 */
using DalbeZo.Views.ParquetView.Parquet_Viewer;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using System;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Admin.AdminSwatGraph
{
    /// <summary>
    /// Interaction logic for AdminSwatGraph_View.xaml
    /// </summary>
    public partial class AdminSwatGraph_View : UserControl
    {
        public AdminSwatGraph_View()
        {
            InitializeComponent();
        }

        private async void ViewParquetData_Click(object sender, RoutedEventArgs e)
        {
            // The menu item's DataContext is the tree node it was opened on. Unless the node and
            // the view's own view model both match, the click does nothing.
            if (sender is MenuItem menuItem && menuItem.DataContext is SwatGraphTreeNode node &&
                DataContext is AdminSwatGraph_ViewModel viewModel)
            {
                await viewModel.ViewParquetDataAsync(node);
            }
        }
    }
}
