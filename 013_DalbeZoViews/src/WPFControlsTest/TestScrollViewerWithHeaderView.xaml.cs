/*
 * Builds the XAML-declared controls of the scroll-viewer-with-header test view.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.WPFControlsTest
{
    public partial class TestScrollViewerWithHeaderView : UserControl
    {
        public TestScrollViewerWithHeaderView()
        {
            InitializeComponent();
        }
    }
}
