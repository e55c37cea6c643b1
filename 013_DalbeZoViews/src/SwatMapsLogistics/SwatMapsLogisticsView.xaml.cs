/*
 * Keeps the headings and each row's field controls visible while a grid scrolls both ways, by
 * shifting their margins by the scroll offsets. The scroll handler moves the field label and each
 * row's floating controls right by the horizontal offset, and moves the column headings down by
 * the vertical offset. The headings' load handler pushes the row panel down by the measured
 * heading height, so the rows start below the headings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DalbeZo.Views.SwatMapsLogistics
{
    public partial class SwatMapsLogisticsView : UserControl
    {
        public SwatMapsLogisticsView()
        {
            InitializeComponent();
            var nColumnHeadingsHeight = ColumnHeadings.ActualHeight;


        }

        #region Screen Scrolling Functions
        private void ScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Offsets are in device-independent pixels. With a horizontal offset of 120, the field
            // label's left margin becomes 120, which cancels the scroll and keeps the label at the
            // left edge.
            double horizPx = GridScroll.HorizontalOffset;
            double vertPx = GridScroll.VerticalOffset;

            // Move Field Label
            FieldHeading.Margin = new Thickness(horizPx, FieldHeading.Margin.Top, FieldHeading.Margin.Right, FieldHeading.Margin.Bottom);

            // Move Headings Up
            ColumnHeadings.Margin = new System.Windows.Thickness(ColumnHeadings.Margin.Left, vertPx, ColumnHeadings.Margin.Right, ColumnHeadings.Margin.Bottom);

            var fieldRowsItemsControl = this.FieldRows.ItemsControl;

            foreach (var row in fieldRowsItemsControl.Items)
            {
                if (row is object && row is SwatMapsLogisticsView_Row_ViewModel)
                {
                    // Only generated items have a container. Items without one fail the type check
                    // below, so they keep their old margin.
                    var container = fieldRowsItemsControl.ItemContainerGenerator.ContainerFromItem(row);
                    if (container is ContentPresenter)
                    {
                        // The walk goes from the item container to its StackPanel, then to each
                        // ContentPresenter inside it, then to a SwatMapsLogisticsView_Row, and
                        // finally to the element named FloatingFieldControls. Any step that does
                        // not match is skipped.
                        var containerVisualChild = VisualTreeHelper.GetChild(container as ContentPresenter, 0);
                        if (containerVisualChild is object && containerVisualChild is StackPanel)
                        {
                            foreach (var child in (containerVisualChild as StackPanel).Children)
                            {
                                if (child is ContentPresenter)
                                {
                                    var childVisualChild = VisualTreeHelper.GetChild(child as ContentPresenter, 0);
                                    if (childVisualChild is SwatMapsLogisticsView_Row)
                                    {
                                        var floatingFieldControlsIO = (childVisualChild as SwatMapsLogisticsView_Row).FindName("FloatingFieldControls");
                                        if (floatingFieldControlsIO is object && floatingFieldControlsIO is StackPanel)
                                        {
                                            var floatingFieldControls = floatingFieldControlsIO as StackPanel;
                                            floatingFieldControls.Margin = new Thickness(horizPx, floatingFieldControls.Margin.Top, floatingFieldControls.Margin.Right, floatingFieldControls.Margin.Bottom);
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
        /// ActualHeight has a measured value only after layout, so it is read here and not in the
        /// constructor; a 30-pixel heading gives the row panel a 30-pixel top margin.
        /// </summary>
        private void OnColumnHeadingsLoad(object sender, RoutedEventArgs e)
        {
            var nColumnHeadingsHeight = ColumnHeadings.ActualHeight;

            RowPanel.Margin = new Thickness(0, nColumnHeadingsHeight, 0, 0);
        }
        #endregion
    }
}
