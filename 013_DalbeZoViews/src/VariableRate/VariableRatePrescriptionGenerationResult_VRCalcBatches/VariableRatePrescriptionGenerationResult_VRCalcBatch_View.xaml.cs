/*
 * Code-behind for the batch result view: it builds the XAML and opens a button's context menu
 * below the button on click.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionGenerationResult_VRCalcBatches
{
    /// <summary>
    /// Interaction logic for VariableRatePrescriptionGenerationResult_VRCalcBatch_View.xaml
    /// </summary>
    public partial class VariableRatePrescriptionGenerationResult_VRCalcBatch_View : UserControl
    {
        public VariableRatePrescriptionGenerationResult_VRCalcBatch_View()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The sender must be a Button with a ContextMenu. The menu is placed at the button's
        /// bottom edge and opened at once.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            (sender as Button).ContextMenu.IsEnabled = true;
            (sender as Button).ContextMenu.PlacementTarget = (sender as Button);
            (sender as Button).ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            (sender as Button).ContextMenu.IsOpen = true;
        }
    }
}
