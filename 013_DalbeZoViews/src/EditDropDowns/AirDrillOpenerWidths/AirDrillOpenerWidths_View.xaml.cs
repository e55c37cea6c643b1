/*
 * Code-behind for the opener widths editor control; its constructor only loads the XAML layout via
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.AirDrillOpenerWidths
{
    /// <summary>
    /// Interaction logic for AirDrillOpenerWidthsEditor_View.xaml
    /// </summary>
    public partial class AirDrillOpenerWidthsEditor_View : UserControl
    {
        public AirDrillOpenerWidthsEditor_View()
        {
            InitializeComponent();
        }
    }
}
