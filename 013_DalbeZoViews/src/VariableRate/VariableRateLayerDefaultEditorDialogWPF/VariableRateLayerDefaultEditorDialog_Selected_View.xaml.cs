/*
 * Code-behind for the editor dialog's detail pane for the selected layer default; it only
 * initializes the XAML layout, and bindings supply the data.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.VariableRateLayerDefaultEditorDialogWPF
{
    /// <summary>
    /// Interaction logic for VariableRateLayerDefaultEditorDialog_Selected_View.xaml
    /// </summary>
    public partial class VariableRateLayerDefaultEditorDialog_Selected_View : UserControl
    {
        public VariableRateLayerDefaultEditorDialog_Selected_View()
        {
            InitializeComponent();
        }
    }
}
