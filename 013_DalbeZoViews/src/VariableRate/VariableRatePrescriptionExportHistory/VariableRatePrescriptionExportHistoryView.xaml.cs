/*
 * Code-behind for a user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionExportHistory;

public partial class VariableRatePrescriptionExportHistoryView : UserControl
{

    public VariableRatePrescriptionExportHistoryView()
    {
        InitializeComponent();
    }
}
