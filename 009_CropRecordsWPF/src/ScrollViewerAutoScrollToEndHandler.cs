/*
 * Keeps a ScrollViewer at the bottom as its content grows, but only while the view was already at
 * the bottom; Dispose detaches the handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace CropRecordsWPF
{
    public class ScrollViewerAutoScrollToEndHandler : DependencyObject, IDisposable
    {
        private readonly ScrollViewer m_scrollViewer;
        private Boolean m_doScroll;

        public ScrollViewerAutoScrollToEndHandler(ScrollViewer scrollViewer)
        {
            if (scrollViewer == null)
            {
                throw new ArgumentNullException("scrollViewer");
            }
            m_scrollViewer = scrollViewer;
            m_scrollViewer.ScrollToEnd();

            m_scrollViewer.ScrollChanged += ScrollChanged;
        }

        /// <summary>
        /// Events with no extent change come from the offset moving, so they record whether the
        /// view sits at the bottom; for example, offset 500 with ScrollableHeight 500 gives true.
        /// When the extent then grows and that flag is set, scrolling to ExtentHeight brings the
        /// new bottom into view.
        /// </summary>
        private void ScrollChanged(Object sender, ScrollChangedEventArgs e)
        {
            if (e.ExtentHeightChange == 0)
            {
                m_doScroll =
                    m_scrollViewer.VerticalOffset == m_scrollViewer.ScrollableHeight;
            }

            if (m_doScroll && e.ExtentHeightChange != 0)
                m_scrollViewer.ScrollToVerticalOffset(m_scrollViewer.ExtentHeight);
        }

        public void Dispose()
        {
            m_scrollViewer.ScrollChanged -= ScrollChanged;
        }
    }
}
