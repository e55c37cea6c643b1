/*
 * Hosts a vertical list of sections and keeps the header of the topmost visible section pinned to
 * the viewport top while that section scrolls past. Child content written in XAML goes into
 * InnerContent because of the ContentProperty attribute. On each scroll change, the handler finds
 * the first section in the stack panel that intersects the viewport. It asks GetMarginOffset how
 * far that section's header must move down, applies the result as the header's top margin, and
 * resets the top margin of every other header to 0. Both helpers measure a section in the scroll
 * viewer's coordinate space.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace CropRecordsWPF
{
    /// <summary>
    /// Interaction logic for CRSectionedScrollViewer.xaml
    /// </summary>
    [ContentProperty("InnerContent")]
    public partial class CRSectionedScrollViewer : UserControl
    {
        public static readonly DependencyProperty InnerContentProperty = DependencyProperty.Register("InnerContent",
                                                                                                     typeof(
                                                                                                         FrameworkElement),
                                                                                                     typeof(
                                                                                                         CRSectionedScrollViewer),
                                                                                                     new UIPropertyMetadata
                                                                                                         (null));


        public CRSectionedScrollViewer()
        {
            this.InitializeComponent();
        }

        public FrameworkElement InnerContent
        {
            get { return (FrameworkElement)this.GetValue(InnerContentProperty); }
            set { this.SetValue(InnerContentProperty, value); }
        }

        #region nice scroll effect with headers

        /// <summary>
        /// Expects ScrollViewer1 to contain a ContentControl whose Content is a StackPanel of
        /// sections; with any other layout the handler does nothing. Sections are checked in child
        /// order, and floatingMarginApplied lets only the first visible one receive an offset even
        /// when several are on screen.
        /// </summary>
        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            //We must find all header groups and their boundaries, the callculate where each header must be on current point, set that
            //If at certain point two headers overlap, the upper must get proper translate and lower must be set to maximum 0 tranlate
            if (this.ScrollViewer1.Content is ContentControl && ((ContentControl)this.ScrollViewer1.Content).Content is StackPanel)
            {
                StackPanel headerStackPanel = (StackPanel)((ContentControl)this.ScrollViewer1.Content).Content;
                bool floatingMarginApplied = false;
                foreach (FrameworkElement item in (headerStackPanel.Children))
                {
                    if(item != null && item is CRSection)
                    {
                        CRSection section = (CRSection)item;
                        // Assumes each CRSection's Content is a Grid whose first child is a
                        // StackPanel. The casts throw an InvalidCastException otherwise, before
                        // the name check is reached.
                        Grid grid = (Grid)section.Content;
                        StackPanel FloatingHeader = (StackPanel)grid.Children[0];
                        if (FloatingHeader.Name == "FloatingHeader")
                        {
                            bool isVisibleToUser = false;
                            // Once a header has been offset, later sections skip the visibility
                            // test and fall to the reset below. A header shifted during an earlier
                            // scroll position thus returns to its natural place.
                            if (!floatingMarginApplied && IsUserVisible(item, this.ScrollViewer1))
                            {
                                isVisibleToUser = true;
                                FloatingHeader.Margin = new Thickness(FloatingHeader.Margin.Left, GetMarginOffset(section, this.ScrollViewer1), FloatingHeader.Margin.Right, FloatingHeader.Margin.Bottom);
                                floatingMarginApplied = true;
                            }
                            if (!isVisibleToUser)
                            {
                                if (FloatingHeader.Margin.Top != 0)
                                {
                                    // Only the top margin is cleared; the left, right and bottom
                                    // margins are carried over unchanged.
                                    FloatingHeader.Margin = new Thickness(FloatingHeader.Margin.Left, 0, FloatingHeader.Margin.Right, FloatingHeader.Margin.Bottom);
                                }
                            }


                        }

                    }
                }
            }
        }


        /// <summary>
        /// The container must be a visual ancestor of the element for TransformToAncestor to
        /// succeed. The element's own rectangle is mapped into the container's coordinates and
        /// tested against the container's full area. Elements that are not currently visible return
        /// false without being measured.
        /// </summary>
        private bool IsUserVisible(FrameworkElement element, FrameworkElement container)
        {
            if (!element.IsVisible)
                return false;

            Rect bounds = element.TransformToAncestor(container)
                                 .TransformBounds(new Rect(0.0, 0.0, element.ActualWidth, element.ActualHeight));
            Rect rect = new Rect(0.0, 0.0, container.ActualWidth, container.ActualHeight);
            return rect.IntersectsWith(bounds);
        }

        /// <summary>
        /// Returns how far the header must be pushed down so it sits at the viewport top while its
        /// section is partly scrolled off above. Example: for a 300-high section with a 40-high
        /// header and bounds.Top of -100, the result is 100. At bounds.Top of -280, the raw 280
        /// exceeds the 260 of free height and is clamped to 260, so the header's bottom rests on
        /// the section's bottom and leaves with it.
        /// </summary>
        private double GetMarginOffset(CRSection crSection, FrameworkElement scrollviewer)
        {
            if (!crSection.IsVisible)
                return 0;

            //Prejdemi elementy ktore su viditelne a budeme vysvetlovat o kolko je treba znizit Header vuci stropu kont
            double marginOffset = 0;
            Rect bounds = crSection.TransformToAncestor(scrollviewer)
                                   .TransformBounds(new Rect(0.0, 0.0, crSection.ActualWidth, crSection.ActualHeight));

            Rect rect = new Rect(0.0, 0.0, scrollviewer.ActualWidth, scrollviewer.ActualHeight);


            if (rect.IntersectsWith(bounds))
            {
                Rect intersection = Rect.Intersect(rect, bounds);

                if (intersection.Top > 0) //header is not at the top of the container -> no margin
                    return 0;

                //odsadime header o toľko o koľko je presunutá môžme dať maximálne --> velkost sectionu - velkost headera section
                double originalTop = bounds.Top;
                // Only a negative top, meaning part of the section lies above the viewport, needs
                // an offset. A section starting exactly at 0 keeps margin 0.
                if (originalTop < 0)
                {
                    double top = originalTop * -1; //dlzka velkosti presahu hore
                    // The header height comes from the Grid's first child, the same StackPanel
                    // that the scroll handler shifts.
                    FrameworkElement sectionContent = (StackPanel)(((Grid)(crSection.Content)).Children[0]);
                    double headerHeight = sectionContent.ActualHeight;
                    double freeHeight = bounds.Height - headerHeight;

                    if (top > freeHeight)
                    {
                        top = freeHeight;
                        marginOffset = top;
                    } 
                    else
                    {
                        marginOffset = top;
                    }

                    
                }
            }

            return marginOffset;


        }


        #endregion
    }
}
