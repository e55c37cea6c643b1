/*
 * Builds the XAML-declared controls of the WPF controls test menu view.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.WPFControlsTest
{
    public partial class WPFControlsTestMenuView : UserControl
    {
        public WPFControlsTestMenuView()
        {
            InitializeComponent();
        }
    }
}
