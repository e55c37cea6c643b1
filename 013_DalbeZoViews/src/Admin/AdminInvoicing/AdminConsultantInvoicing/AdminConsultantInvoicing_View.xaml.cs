/*
 * Keeps the invoicing grid's headings fixed in place while its content scrolls, by setting their
 * margins to the current scroll offsets. On each scroll, the left-hand farm and totals headings
 * and the top-left corner move right by the horizontal offset, and the column headings move down
 * by the vertical offset. It also walks the visual tree of each farm item to find the panel tagged
 * "FloatingRowHeaders" and shifts it left the same way. When the column headings load, the row
 * panel is pushed down below them.
 */
using DalbeZo.Views.Admin.AdminInvoicing.AdminConsultantInvoicing;
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.Reports.LivingReports;
using Sentry;
using SkiaSharp;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DalbeZo.Views.Admin.AdminInvoicing.AdminConsultantInvoicing
{
    /// <summary>
    /// Interaction logic for AdminConsultantInvoicing_View.xaml
    /// </summary>
    public partial class AdminConsultantInvoicing_View : UserControl
    {
        public AdminConsultantInvoicing_View()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// An offset of 150 becomes a left margin of 150, which cancels the scroll and keeps the
        /// element at the same place in the viewport.
        /// </summary>
        private void ScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            double horizontaloffset = GridScroll.HorizontalOffset;
            double verticaloffset = GridScroll.VerticalOffset;

            //Grower Farm Header (fixed left)
            FrameworkElement fh = FarmHeading;
            FrameworkElement th = TotalsHeading;
            // One copy of FarmHeading's margin is reused, so the totals heading and the corner
            // also take its top, right and bottom values.
            Thickness m = fh.Margin;
            m.Left = horizontaloffset;
            fh.Margin = m;
            th.Margin = m;
            TopLeftCorner.Margin = m;

            //Column Headings (fixed top)
            FrameworkElement ch = ColumnHeadings;
            // Only Top changes, so the column headings keep their own horizontal margin.
            var cm = ch.Margin;
            cm.Top = verticaloffset;
            ch.Margin = cm;

            // Access the items in the ItemsControl
            foreach (object item in Farms.ItemsControl.Items)
            {
                if(item != null)
                {
                    // Get the container (e.g., ContentPresenter) for each item
                    DependencyObject container = Farms.ItemsControl.ItemContainerGenerator.ContainerFromItem(item);

                    // ContainerFromItem gives null for items whose container has not been
                    // generated, and this type test skips those items.
                    if (container is ContentPresenter contentPresenter)
                    {
                        // Adjust down into the data template
                        var dobj1 = VisualTreeHelper.GetChild(contentPresenter, 0);
                        if (dobj1 is StackPanel sp)
                        {
                            foreach(var firstChild in sp.Children)
                            {
                                if(firstChild is ContentPresenter cp1)
                                {
                                    var dobj2 = VisualTreeHelper.GetChild(cp1, 0);
                                    if (dobj2 is Grid g)
                                    {
                                        foreach(var child in g.Children)
                                        {
                                            // Only children whose Tag reads exactly
                                            // "FloatingRowHeaders" are shifted. Other grid
                                            // children scroll normally.
                                            if(child is StackPanel { Tag: not null } fromTemplate && fromTemplate.Tag.ToString() == "FloatingRowHeaders")
                                            {
                                                FrameworkElement fe = fromTemplate;
                                                var m2 = fe.Margin;
                                                m2.Left = horizontaloffset;
                                                fe.Margin = m2;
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
        /// Runs only on load, so a heading height of 48 sets the row panel's top margin to 48.
        /// Later changes to the height are not picked up.
        /// </summary>
        private void OnColumnHeadingsLoad(object sender, RoutedEventArgs e)
        {
            //Draw the Rows below the heading
            double height = ColumnHeadings.ActualHeight;
            RowPanel.Margin = new Thickness(0,height,0,0);
        }
    }
}
