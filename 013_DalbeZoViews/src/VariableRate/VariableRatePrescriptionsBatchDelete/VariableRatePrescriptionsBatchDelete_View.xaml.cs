using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionsBatchDelete;

/// <summary>
/// Batch delete of a farm's prescriptions by crop year (VariableRatePrescriptionsBatchDelete_View_ViewModel).
/// </summary>
public partial class VariableRatePrescriptionsBatchDelete_View : UserControl
{
    public VariableRatePrescriptionsBatchDelete_View()
    {
        InitializeComponent();
    }
}
