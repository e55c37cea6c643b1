/*
 * Code-behind for a work order list that turns a double-click on a row into a selection event on
 * its view model. SetViewModel binds the list to the model and keeps a reference to it. The
 * double-click handler walks up from the clicked element to its ListViewItem and maps that
 * container back to its data item. For a WorkOrderViewer_Item, it raises the model's event with
 * that order's ID.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CropRecordsWPF;
using CropRecordsClientDB;

namespace DalbeZo.Views.FarmView.WorkOrderViewer2
{
    /// <summary>
    /// Interaction logic for WorkOrderViewer_WPF.xaml
    /// </summary>
    public partial class WorkOrderViewer_WPF : UserControl
    {
        private WorkOrdersListView_ViewModel _ViewModel;
        public WorkOrderViewer_WPF()
        {
            InitializeComponent();
        }

        public void SetViewModel(WorkOrdersListView_ViewModel viewModel)
        {
            ItemsListBox.DataContext = viewModel;
            _ViewModel = viewModel;
        }

        private void ItemsListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            object item = GetListViewItemObject(ItemsListBox, e.OriginalSource);
            if (item != null && item.GetType() == typeof(WorkOrderViewer_Item))
            {
                WorkOrderViewer_Item woItem = (WorkOrderViewer_Item)item;

                if (_ViewModel != null)
                {
                    _ViewModel.RaiseFieldWorkOrderSelectedEvent(woItem.FieldWorkOrderID);
                }
            }
        }
        /// <summary>
        /// A double-click outside any row has no ListViewItem ancestor, so the walk reaches null
        /// and nothing is raised.
        /// </summary>
        private object GetListViewItemObject(ListView LV, object originalSource)
        {
            DependencyObject dep = (DependencyObject)originalSource;
            while ((dep != null) && !(dep.GetType() == typeof(ListViewItem)))
            {
                dep = VisualTreeHelper.GetParent(dep);
            }
            if (dep == null)
                return null;
            else
                return LV.ItemContainerGenerator.ItemFromContainer(dep);
        }
    }
}
