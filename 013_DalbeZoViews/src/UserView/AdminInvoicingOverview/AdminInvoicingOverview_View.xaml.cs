#pragma warning disable CS0618 // Type or member is obsolete

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DalbeZo.Views.UserView.AdminInvoicingOverview
{
    public partial class AdminInvoicingOverview_View : UserControl
    {
        public AdminInvoicingOverview_ViewModel ViewModel { get; set; }

        public AdminInvoicingOverview_View()
        {
            InitializeComponent();
        }

        private void ScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            var hOffset = GridScroll.HorizontalOffset;
            var vOffset = GridScroll.VerticalOffset;

            // Moving the company and totals headings right by the horizontal offset keeps them at
            // the visible left edge; both receive the same margin, so the totals heading also
            // takes Top, Right and Bottom from CompanyHeading.
            var headingMargin = CompanyHeading.Margin;
            headingMargin.Left = hOffset;
            CompanyHeading.Margin = headingMargin;
            TotalsHeading.Margin = headingMargin;

            // The column headings move down by the vertical offset, so they stay at the top while
            // the rows scroll beneath them.
            var headerMargin = ColumnHeadings.Margin;
            headerMargin.Top = vOffset;
            ColumnHeadings.Margin = headerMargin;

            // Each partner item is walked down its visual tree to StackPanels tagged
            // FloatingRowHeaders, which get the same left shift; items without a generated
            // container, or whose tree has another shape, are skipped without error.
            var items = Partners.ItemsControl;
            foreach (var item in items.Items)
            {
                if (item == null)
                {
                    continue;
                }

                var itemContainer = items.ItemContainerGenerator.ContainerFromItem(item);
                if (itemContainer is ContentPresenter contentPresenter)
                {
                    var container = VisualTreeHelper.GetChild(contentPresenter, 0);
                    if (container is StackPanel sp)
                    {
                        foreach (var child in sp.Children)
                        {
                            if (child is ContentPresenter cp)
                            {
                                var grid = VisualTreeHelper.GetChild(cp, 0);
                                if (grid is Grid g)
                                {
                                    foreach (var gridChild in g.Children)
                                    {
                                        if (gridChild is StackPanel stackPanel && stackPanel.Tag?.ToString() == "FloatingRowHeaders")
                                        {
                                            var margin = stackPanel.Margin;
                                            margin.Left = hOffset;
                                            stackPanel.Margin = margin;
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
            // The row panel's top margin is set to the headings' height at the moment this handler
            // runs, so the first row starts below them; later height changes are not picked up
            // here.
            var height = ColumnHeadings.ActualHeight;
            RowPanel.Margin = new Thickness(0, height, 0, 0);
        }
    }
}
