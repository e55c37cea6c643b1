/*
 * Code-behind for a WPF user control; its constructor only builds the XAML-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram.CropPlantingYieldByZoneEditor
{
    /// <summary>
    /// Interaction logic for CropPlantingYieldByZoneEditor_View.xaml
    /// </summary>
    public partial class CropPlantingYieldByZoneEditor_View : UserControl
    {
        public CropPlantingYieldByZoneEditor_View()
        {          
            InitializeComponent();        
        }
    }
}
