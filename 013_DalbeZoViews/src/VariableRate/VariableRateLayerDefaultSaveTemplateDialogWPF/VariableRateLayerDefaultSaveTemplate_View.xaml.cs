/*
 * Code-behind for the save-as-template dialog; it only initializes the XAML layout, and the view
 * model supplies rows and commands through bindings.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.VariableRateLayerDefaultSaveTemplateDialogWPF
{
    /// <summary>
    /// Interaction logic for VariableRateLayerDefaultSaveTemplate_View.xaml
    /// </summary>
    public partial class VariableRateLayerDefaultSaveTemplate_View : UserControl
    {
        public VariableRateLayerDefaultSaveTemplate_View()
        {
            InitializeComponent();
        }
    }
}
