/*
 * Code-behind for the generation view, which opens a button's context menu when the button is
 * clicked.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionGeneration
{
    /// <summary>
    /// Interaction logic for VariableRatePrescriptionGenerationView.xaml
    /// </summary>
    public partial class VariableRatePrescriptionGenerationView : UserControl
    {
        public VariableRatePrescriptionGenerationView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A left click does not open a ContextMenu by itself, and a ContextMenu is placed at the
        /// mouse point by default. The menu is therefore anchored below the clicked button before
        /// it is opened.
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
