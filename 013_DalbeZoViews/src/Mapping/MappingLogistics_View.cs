/*
 * Code-behind for a scrolling grid that keeps its headings and each row's floating controls in
 * view while the content scrolls. On every scroll change, the field heading and each row's
 * FloatingFieldControls panel get a left margin equal to the horizontal offset. The column
 * headings get a top margin equal to the vertical offset. Each element is moved by the amount
 * scrolled and so appears fixed. When the column headings load, the row panel is pushed down by
 * their height so the first row does not sit under them.
 */
using CropRecordsClientDB;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DalbeZo.Views.Mapping
{
    public partial class MappingLogistics_View : UserControl
    {
        public MappingLogistics_View()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs on every scroll change and reapplies the offsets from GridScroll, so the pinned
        /// elements follow each step of scrolling.
        /// </summary>
        private void ScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            double xoffset = GridScroll.HorizontalOffset;
            double yoffset = GridScroll.VerticalOffset;

            FrameworkElement fieldHeadingElement = (FrameworkElement)FieldHeading;
            // Thickness is a struct, so the margin is copied, changed and assigned back; editing
            // the copy alone would not move the element.
            Thickness s = fieldHeadingElement.Margin;
            s.Left = xoffset;
            fieldHeadingElement.Margin = s;

            //Column Headings should be fixed at the top
            FrameworkElement frameworkElement = (FrameworkElement)ColumnHeadings;
            Thickness t = frameworkElement.Margin;
            // Scrolling down by 120 sets the top margin to 120, which cancels the scroll and
            // leaves the headings at the visible top.
            t.Top = yoffset;
            frameworkElement.Margin = t;

            // shift the floating field controls by the horizontal scroll
            ItemsControl itemsControl =  FieldRows.ItemsControl;
            // Each data item is mapped back to its generated container; ContainerFromItem returns
            // null for items whose container has not been generated, and the pattern check below
            // then skips them.
            foreach (object dataItem in itemsControl.Items)
            {
                if (dataItem != null)
                {
                    if (dataItem is MappingLogistics_View_Row_ViewModel)
                    {
                        DependencyObject container = itemsControl.ItemContainerGenerator.ContainerFromItem(dataItem);
                        if (container is ContentPresenter presenter)
                        {
                            // The row panel is taken as the first visual child of the item's
                            // presenter, and the row control as the first child of each inner
                            // presenter.
                            DependencyObject child = System.Windows.Media.VisualTreeHelper.GetChild(presenter, 0);
                            if (child is StackPanel rowParent)
                            {
                                foreach (var item in rowParent.Children)
                                {
                                    if (item is ContentPresenter presenter2)
                                    {
                                        DependencyObject rowChild = System.Windows.Media.VisualTreeHelper.GetChild(presenter2, 0);
                                        if (rowChild is MappingLogistics_View_Row row)
                                        {
                                            // FindName searches the row control's own name scope
                                            // for its floating panel.
                                            object childRowControl = row.FindName("FloatingFieldControls");
                                            if (childRowControl != null && childRowControl is StackPanel freeFloatCtrl)
                                            {
                                                FrameworkElement frameworkElement1 = freeFloatCtrl;
                                                Thickness u = frameworkElement1.Margin;
                                                // With a horizontal scroll of 80, the panel gets a
                                                // left margin of 80 and stays at the left edge of
                                                // the viewport.
                                                u.Left = xoffset;
                                                frameworkElement1.Margin = u;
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
        /// Headings must have finished layout for ActualHeight to be meaningful, so this runs when
        /// they load.
        /// </summary>
        private void OnColumnHeadingsLoad(object sender, RoutedEventArgs e)
        {
            double Margin_Top = ColumnHeadings.ActualHeight;

            // Headings 40 units high give the row panel a top margin of 40, so the rows start
            // below the headings.
            RowPanel.Margin = new Thickness(0, Margin_Top, 0, 0);

        }
    }
}
