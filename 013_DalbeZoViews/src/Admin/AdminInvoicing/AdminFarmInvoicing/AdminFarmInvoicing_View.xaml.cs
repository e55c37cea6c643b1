/*
 * Keeps the invoicing grid's headings fixed while its content scrolls. On every scroll, the field
 * and totals headings and the corner are moved right by the horizontal offset, and the column
 * headings are moved down by the vertical offset. Each row's floating header is moved the same
 * way. When the column headings load, the row panel is pushed below them.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using DalbeZo;
using DalbeZo.Views;
using CropRecordsWPF;

namespace DalbeZo.Views.Admin.AdminInvoicing.AdminFarmInvoicing
{
    public partial class AdminFarmInvoicing_View : UserControl
    {

        public AdminFarmInvoicing_ViewModel ViewModel { get; set; }

        public AdminFarmInvoicing_View()
        {
            InitializeComponent();
        }

        private void ScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // With a horizontal offset of 120, the left margins become 120, so the headings move
            // with the scroll and appear fixed.
            var hOffset = GridScroll.HorizontalOffset;
            var vOffset = GridScroll.VerticalOffset;

            var headingMargin = FieldHeading.Margin;
            headingMargin.Left = hOffset;
            FieldHeading.Margin = headingMargin;
            TotalsHeading.Margin = headingMargin;
            TopLeftCorner.Margin = headingMargin;

            var columnMargin = ColumnHeadings.Margin;
            columnMargin.Top = vOffset;
            ColumnHeadings.Margin = columnMargin;

            // Walks each item's visual tree down to the StackPanel tagged FloatingRowHeaders.
            // Items without a generated container return null and fail the pattern check, so they
            // are skipped.
            var itemsControl = Fields.ItemsControl;
            foreach (var item in itemsControl.Items)
            {
                var container = itemsControl.ItemContainerGenerator.ContainerFromItem(item) as FrameworkElement;
                if (container is ContentPresenter presenter)
                {
                    var child = VisualTreeHelper.GetChild(presenter, 0);
                    if (child is StackPanel stackPanel)
                    {
                        foreach (var c in stackPanel.Children)
                        {
                            if (c is ContentPresenter pres)
                            {
                                var child2 = VisualTreeHelper.GetChild(pres, 0);
                                if (child2 is Grid grid)
                                {
                                    foreach (var C in grid.Children)
                                    {
                                        if (C is StackPanel sp && sp.Tag != null && sp.Tag.ToString() == "FloatingRowHeaders")
                                        {
                                            var rowMargin = sp.Margin;
                                            rowMargin.Left = hOffset;
                                            sp.Margin = rowMargin;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void OnColumnHeadingsLoad(object sender, RoutedEventArgs e)
        {
            // Rows start just below the headings' measured height. For example, a height of 48
            // gives a top margin of 48.
            var height = ColumnHeadings.ActualHeight;
            RowPanel.Margin = new Thickness(0, height, 0, 0);
        }
    }
}
