/*
 * Code-behind that only loads the row control's XAML content.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram;

public partial class CropPlantingZoneYieldViewOnly_Row_View : UserControl
{
    public CropPlantingZoneYieldViewOnly_Row_View()
    {
        InitializeComponent();
    }
}
