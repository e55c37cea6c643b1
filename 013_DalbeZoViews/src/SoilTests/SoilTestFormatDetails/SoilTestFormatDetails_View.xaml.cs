/*
 * Code-behind for the format details view; its constructor only loads the control's XAML markup
 * through the generated InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.SoilTests.SoilTestFormatDetails
{
    /// <summary>
    /// Interaction logic for SoilTestFormatDetails_View.xaml
    /// </summary>
    public partial class SoilTestFormatDetails_View : UserControl
    {
        public SoilTestFormatDetails_View()
        {
            this.InitializeComponent();
        }
    }
}
