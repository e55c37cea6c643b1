/*
 * Keeps the heading areas of a scrolling grid in step with the scroll position. On each scroll,
 * the field heading and each realized row's floating field controls get a left margin equal to the
 * horizontal offset, and the column headings get a top margin equal to the vertical offset. When
 * the column headings load, the row panel is pushed down by their height so the first row starts
 * below them.
 */
using CropRecordsWPF;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DalbeZo.Views.RxandReportsLogistics
{
    public partial class RxandReportsLogisticsView : UserControl
    {
        public RxandReportsLogisticsView()
        {
            InitializeComponent();
        }


        private void ScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            var currentOffsetX = GridScroll.HorizontalOffset;
            var currentOffsetY = GridScroll.VerticalOffset;

            var fieldHeadingsFrameworkElement = (FrameworkElement)FieldHeading;
            {
                // Thickness is a value type, so the margin is copied, changed and assigned back;
                // changing the copy alone would not move the element. Only Left changes, e.g. an
                // offset of 120 turns a margin of 0,5,0,5 into 120,5,0,5.
                Thickness fieldHeadingMargin = fieldHeadingsFrameworkElement.Margin;
                fieldHeadingMargin.Left = currentOffsetX;
                fieldHeadingsFrameworkElement.Margin = fieldHeadingMargin;
            }

            var columnHeadingsFrameworkElement = (FrameworkElement)ColumnHeadings;
            {
                Thickness columnHeadingsMargin = columnHeadingsFrameworkElement.Margin;
                columnHeadingsMargin.Top = currentOffsetY;
                columnHeadingsFrameworkElement.Margin = columnHeadingsMargin;
            }


            // Rows are reached through the items control's containers, because the margin to
            // change sits on a named element inside each row's template.
            var rowsItemsControl = FieldRows.ItemsControl;

            foreach (var t in rowsItemsControl.Items)
            {
                if (t != null && t is RxandReportsLogisticsView_Row_ViewModel ob)
                {
                    // ContainerFromItem gives null for an item without a generated container, and
                    // the type test then skips it, so only rows with containers are shifted.
                    DependencyObject templateContainer = rowsItemsControl.ItemContainerGenerator.ContainerFromItem(t);
                    if (templateContainer is ContentPresenter contentPresenter)
                    {
                        // The expected path is container, then a StackPanel, then one
                        // ContentPresenter per child whose first visual child is the row control;
                        // any other shape at a step is skipped.
                        DependencyObject? firstChild = VisualTreeHelper.GetChild(contentPresenter, 0);
                        if (firstChild is StackPanel sp)
                        {
                            foreach (var spChild in sp.Children)
                            {
                                if (spChild is ContentPresenter contentPresenter2)
                                {
                                    DependencyObject? firstChild2 = VisualTreeHelper.GetChild(contentPresenter2, 0);

                                    if (firstChild2 is RxandReportsLogisticsView_Row templateView)
                                    {
                                        // The floating part is looked up by its XAML name; if it
                                        // is absent or not a StackPanel, that row is left
                                        // unchanged.
                                        var floatingFieldControlsObj = templateView.FindName("FloatingFieldControls");

                                        if (floatingFieldControlsObj != null && floatingFieldControlsObj is StackPanel floatingFieldControls)
                                        {
                                            var floatingFieldsFrameworkElement = (FrameworkElement)floatingFieldControls;
                                            {
                                                Thickness fieldHeadingMargin = floatingFieldsFrameworkElement.Margin;
                                                fieldHeadingMargin.Left = currentOffsetX;
                                                floatingFieldsFrameworkElement.Margin = fieldHeadingMargin;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the row panel's top margin to the headings' height when they load, e.g. a height of
        /// 40 gives 0,40,0,0; the whole margin is replaced, and later height changes are not
        /// followed here.
        /// </summary>
        private void OnColumnHeadingsLoad(object sender, RoutedEventArgs e)
        {
            var colHeight = ColumnHeadings.ActualHeight;
            RowPanel.Margin = new Thickness(0, colHeight, 0, 0);
        }


    }
}
