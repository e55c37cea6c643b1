/*
 * Code-behind for the single-row view; its constructor only loads the control's XAML markup
 * through the generated InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.SoilTests.SoilTestFormatDetails
{
    /// <summary>
    /// Interaction logic for SoilTestFormatDetails_Row_View.xaml
    /// </summary>
    public partial class SoilTestFormatDetails_Row_View : UserControl
    {
        public SoilTestFormatDetails_Row_View()
        {
            this.InitializeComponent();
        }
    }
}
