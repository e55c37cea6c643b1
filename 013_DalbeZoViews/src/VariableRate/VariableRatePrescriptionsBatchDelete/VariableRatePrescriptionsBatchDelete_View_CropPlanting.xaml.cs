/*
 * Code-behind for the control showing one crop planting in the batch-delete screen; it only loads
 * its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionsBatchDelete;

public partial class VariableRatePrescriptionsBatchDelete_View_CropPlanting : UserControl
{
    public VariableRatePrescriptionsBatchDelete_View_CropPlanting()
        => InitializeComponent();
}
