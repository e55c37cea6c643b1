using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.VariableRateLayerDefaultPickerView
{
    /// <summary>
    /// Interaction logic for VariableRateLayerDefaultPicker_Row_View.xaml
    /// </summary>
    public partial class VariableRateLayerDefaultPicker_Row_View : UserControl
    {
        /// <summary>
        /// View for one row in the template picker list.
        /// </summary>
        public VariableRateLayerDefaultPicker_Row_View()
        {
            InitializeComponent();
        }
    }
}
