using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.VariableRateLayerDefaultPickerView
{
    /// <summary>
    /// Interaction logic for VariableRateLayerDefaultPicker_View.xaml
    /// </summary>
    public partial class VariableRateLayerDefaultPicker_View : UserControl
    {
        /// <summary>
        /// View listing templates to pick from.
        /// </summary>
        public VariableRateLayerDefaultPicker_View()
        {
            InitializeComponent();
        }
    }
}
