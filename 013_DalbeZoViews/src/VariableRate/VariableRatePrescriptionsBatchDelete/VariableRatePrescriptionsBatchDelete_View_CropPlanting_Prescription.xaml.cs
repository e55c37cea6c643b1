/*
 * Code-behind for the control showing one prescription row in the batch-delete screen; it only
 * loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionsBatchDelete;

public partial class VariableRatePrescriptionsBatchDelete_View_CropPlanting_Prescription : UserControl
{
    public VariableRatePrescriptionsBatchDelete_View_CropPlanting_Prescription()
        => InitializeComponent();
}
