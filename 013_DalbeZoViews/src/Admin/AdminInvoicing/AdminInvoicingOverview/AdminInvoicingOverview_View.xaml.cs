/*
 * Keeps the overview's headings pinned in place while GridScroll scrolls, by shifting their
 * margins by its scroll offsets. Horizontal scrolling shifts the company heading, totals heading,
 * top-left corner and each tagged floating row header panel found inside the partner items;
 * vertical scrolling shifts the column headings. When the column headings load, the row panel is
 * pushed down by their height so the rows start beneath them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DalbeZo.Views.Admin.AdminInvoicing.AdminInvoicingOverview;

public partial class AdminInvoicingOverview_View : UserControl
{
    public AdminInvoicingOverview_ViewModel ViewModel { get; set; }

    public AdminInvoicingOverview_View() { InitializeComponent(); }

    private void ScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
    {
        // Update the header margins based on scroll position
        double horizontalOffset = GridScroll.HorizontalOffset;
        double verticalOffset = GridScroll.VerticalOffset;

        // Update horizontal scroll for company headings, totals headings and the top left corner
        var headingMargin = CompanyHeading.Margin;
        // Setting the left margin to the offset cancels the scroll, e.g. an offset of 120 gives
        // Left 120, so the heading stays in view; the other three sides come from CompanyHeading
        // and are copied to all three elements.
        headingMargin.Left = horizontalOffset;
        CompanyHeading.Margin = headingMargin;
        TotalsHeading.Margin = headingMargin;
        TopLeftCorner.Margin = headingMargin;

        // Update vertical scroll for column headings
        var columnHeadingsMargin = ColumnHeadings.Margin;
        columnHeadingsMargin.Top = verticalOffset;
        ColumnHeadings.Margin = columnHeadingsMargin;

        // Update floating row headings (inside each partner's content presenter)
        var itemsControl = Partners.ItemsControl;
        foreach (var item in itemsControl.Items)
        {
            if (item != null)
            {
                // Items without a generated container yield null here and are skipped by the type
                // check below.
                var container = itemsControl.ItemContainerGenerator.ContainerFromItem(item);
                if (container is ContentPresenter contentPresenter)
                {
                    var visual = VisualTreeHelper.GetChild(contentPresenter, 0);
                    if (visual is StackPanel mainPanel)
                    {
                        foreach (var child in mainPanel.Children)
                        {
                            if (child is ContentPresenter partnerContentPresenter)
                            {
                                var partnerVisual = VisualTreeHelper.GetChild(partnerContentPresenter, 0);
                                if (partnerVisual is Grid partnerGrid)
                                {
                                    foreach (var gridChild in partnerGrid.Children)
                                    {
                                        // Only panels tagged FloatingRowHeaders move; other grid
                                        // children keep their place.
                                        if (gridChild is StackPanel stackPanel
                                            && stackPanel.Tag != null
                                            && stackPanel.Tag.ToString() == "FloatingRowHeaders")
                                        {
                                            var floatingMargin = stackPanel.Margin;
                                            floatingMargin.Left = horizontalOffset;
                                            stackPanel.Margin = floatingMargin;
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

    private void OnColumnHeadingsLoad(object sender, RoutedEventArgs e)
    {
        double columnHeadingHeight = ColumnHeadings.ActualHeight;
        // The height is read once at load, e.g. 30 puts the rows 30 below the top; later height
        // changes are not applied.
        RowPanel.Margin = new Thickness(0, columnHeadingHeight, 0, 0);
    }
}
