/*
 * Code-behind for a row user control in the variable rate layer default save template dialog; its
 * constructor only loads the XAML-defined content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.VariableRateLayerDefaultSaveTemplateDialogWPF
{
    /// <summary>
    /// Interaction logic for VariableRateLayerDefaultSaveTemplate_Row_View.xaml
    /// </summary>
    public partial class VariableRateLayerDefaultSaveTemplate_Row_View : UserControl
    {
        public VariableRateLayerDefaultSaveTemplate_Row_View()
        {
            InitializeComponent();
        }
    }
}
