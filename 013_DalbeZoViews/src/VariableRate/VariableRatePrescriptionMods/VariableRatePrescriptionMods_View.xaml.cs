/*
 * Code-behind for a user control that labels per-layer check boxes with the product chosen for
 * each layer. As each check box loads, its own layer view model supplies the layer number, and the
 * control's DataContext supplies the product names.
 */
using System.Windows;
using System.Windows.Controls;
using DalbeZo.Views.VariableRatePrescriptionMods;
using CropRecordsPCL.Models;
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionMods
{
    public partial class VariableRatePrescriptionMods_View : UserControl
    {
        public VariableRatePrescriptionMods_View()
        {
            InitializeComponent();

            //  Apply theme after the component has been initialized
            ApplicationThemeManager.Apply(this);
        }

        /// <summary>
        /// Get display text for a layer based on layer number
        /// </summary>
        public string GetLayerDisplayText(int layerNumber)
        {
            // The control's DataContext must be the mods view model. Any other type throws on the
            // cast, and null throws on the first property read.
            var viewModel = (VariableRatePrescriptionMods_ViewModel)DataContext;
            // For example, layer 2 gives "2: " followed by Product2. Any number outside 1 to 5
            // gets the Unknown Product label.
            return layerNumber switch
            {
                1 => $"{layerNumber}: {viewModel.Product1}",
                2 => $"{layerNumber}: {viewModel.Product2}",
                3 => $"{layerNumber}: {viewModel.Product3}",
                4 => $"{layerNumber}: {viewModel.Product4}",
                5 => $"{layerNumber}: {viewModel.Product5}",
                _ => $"{layerNumber}: Unknown Product"
            };
        }

        private void CheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox checkBox)
            {
                // Each check box's DataContext is a layer view model, unlike the DataContext of
                // the control itself.
                var layer = (VariableRatePrescriptionModLayer_ViewModel)checkBox.DataContext;
                checkBox.Content = GetLayerDisplayText(layer.LayerNumber);
            }
        }
    }
}
