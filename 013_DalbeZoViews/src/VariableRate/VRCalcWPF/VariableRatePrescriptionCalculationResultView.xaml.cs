using System.Windows.Controls;

namespace DalbeZo.Views;

/// <summary>
/// The result of one variable rate calculation (VariableRatePrescriptionCalculationResultView_ViewModel).
/// </summary>
public partial class VariableRatePrescriptionCalculationResultView : UserControl
{
    public VariableRatePrescriptionCalculationResultView()
    {
        InitializeComponent();
    }
}
