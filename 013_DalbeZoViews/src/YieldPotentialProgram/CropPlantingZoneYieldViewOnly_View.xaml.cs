/*
 * Code-behind that only loads the zone yield control's XAML content.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram;

public partial class CropPlantingZoneYieldViewOnly_View : UserControl
{
    public CropPlantingZoneYieldViewOnly_View()
    {
        InitializeComponent();
    }
}
