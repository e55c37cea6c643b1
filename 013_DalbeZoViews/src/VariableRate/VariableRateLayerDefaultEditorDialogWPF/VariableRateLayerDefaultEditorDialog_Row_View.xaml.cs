/*
 * Code-behind for the editor dialog's row control; it only loads the XAML-defined layout, and
 * bindings supply everything else.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.VariableRateLayerDefaultEditorDialogWPF
{
    /// <summary>
    /// Interaction logic for VariableRateLayerDefaultEditorDialog_Row_View.xaml
    /// </summary>
    public partial class VariableRateLayerDefaultEditorDialog_Row_View : UserControl
    {
        public VariableRateLayerDefaultEditorDialog_Row_View()
        {
            InitializeComponent();
        }
    }
}
