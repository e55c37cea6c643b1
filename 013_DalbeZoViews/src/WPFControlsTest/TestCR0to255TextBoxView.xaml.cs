/*
 * Builds the XAML-declared controls of the 0-to-255 text box test view.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.WPFControlsTest
{
    public partial class TestCR0to255TextBoxView : UserControl
    {
        public TestCR0to255TextBoxView()
        {
            InitializeComponent();
        }
    }
}
