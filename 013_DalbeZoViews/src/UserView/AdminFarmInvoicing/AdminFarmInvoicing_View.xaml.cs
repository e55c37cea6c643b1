/*
 * Code-behind for a grid view whose headings stay in place while the data scrolls under them. On
 * each scroll change it copies the scroll offsets into the margins of the field and totals
 * headings, the column headings and every tagged row-header panel. Each margin shifts its element
 * by exactly the scrolled distance, which keeps it in view. When the column headings load, their
 * height becomes the rows' top margin so the two don't overlap.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DalbeZo.Views.Admin.AdminInvoicing.AdminFarmInvoicing;

namespace DalbeZo.Views.UserView.AdminFarmInvoicing
{
    public partial class AdminFarmInvoicing_View : UserControl
    {
        #region Constructor

        public AdminFarmInvoicing_View()
        {
            InitializeComponent();
        }
        #endregion Constructor

        #region Properties

        public AdminFarmInvoicing_ViewModel ViewModel { get; set; }

        #endregion Properties

        //scroll the column headers and row headers in addition to the data grid itself when a scroll event is detected
        private void ScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // The horizontal offset holds the left-side headings in place and the vertical offset
            // holds the column headings at the top. For example, when the grid is scrolled 120 to
            // the right, a left margin of 120 cancels the 120-pixel shift.
            double left = GridScroll.HorizontalOffset;

            double top = GridScroll.VerticalOffset;

            // Thickness is a struct, so the copy is edited and then assigned back. TotalsHeading
            // also takes FieldHeading's other three sides.
            Thickness headingMargin = FieldHeading.Margin;
            headingMargin.Left = left;
            FieldHeading.Margin = TotalsHeading.Margin = headingMargin;

            Thickness columnMargin = ColumnHeadings.Margin;
            columnMargin.Top = top;
            ColumnHeadings.Margin = columnMargin;

            //Scroll the row headers along with the grid
            ItemsControl IC = Fields.ItemsControl;

            foreach (var item in IC.Items)
            {
                if (item == null)
                    continue;

                // Items without a generated container give null here, and the type test below
                // skips them.
                var row = IC.ItemContainerGenerator.ContainerFromItem(item);

                if (row is ContentPresenter presenter)
                {
                    // Walks a fixed template shape: the item presenter, then a StackPanel of cell
                    // presenters, each holding a Grid. If any level has another type, that item is
                    // left unchanged.
                    var nestedItemsControl = VisualTreeHelper.GetChild(presenter, 0);

                    if (nestedItemsControl is StackPanel nestedStackPanel)
                    {
                        foreach (var contentPanel in nestedStackPanel.Children)
                        {
                            if (contentPanel is ContentPresenter content)
                            {
                                var contentControl = VisualTreeHelper.GetChild(content, 0);

                                if (contentControl is Grid cellGrid)
                                {
                                    foreach (var fieldChild in cellGrid.Children)
                                    {
                                        if (fieldChild is StackPanel StackPanelChild)
                                        {
                                            // Only panels tagged FloatingRowHeaders move, and they
                                            // shift by the same left offset as the field heading.
                                            if (StackPanelChild.Tag != null && StackPanelChild.Tag.ToString() == "FloatingRowHeaders")
                                            {
                                                Thickness rowHeaderMargin = StackPanelChild.Margin;
                                                rowHeaderMargin.Left = left;
                                                StackPanelChild.Margin = rowHeaderMargin;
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

        //Get the actual height of the column headers and apply the same margin to the rows so there is no overlap
        private void OnColumnHeadingsLoad(object sender, RoutedEventArgs e)
        {
            double columnHeight = ColumnHeadings.ActualHeight;
            // For example, headings 48 high give the rows a top margin of 48, so the first row
            // starts just below them.
            RowPanel.Margin = new Thickness(0, columnHeight, 0, 0);
        }




    }
}
