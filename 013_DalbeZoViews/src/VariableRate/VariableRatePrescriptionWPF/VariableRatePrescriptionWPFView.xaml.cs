using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionWPF;

/// <summary>
/// The variable rate prescription editor (VariableRatePrescriptionWPFView_ViewModel).
/// </summary>
public partial class VariableRatePrescriptionWPFView : UserControl
{
    public VariableRatePrescriptionWPFView()
    {
        InitializeComponent();
    }
}
