/*
 * Builds the XAML-declared controls of the sectioned scroll viewer test view.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.WPFControlsTest
{
    public partial class TestSectionedScrollViewerView : UserControl
    {
        public TestSectionedScrollViewerView()
        {
            InitializeComponent();
        }
    }
}
