/*
 * Code-behind for the batches view: it builds the XAML and opens a button's context menu below the
 * button on click.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionGeneration_Batches
{
    /// <summary>
    /// Interaction logic for VariableRatePrescriptionGeneration_Batches_View.xaml
    /// </summary>
    public partial class VariableRatePrescriptionGeneration_Batches_View : UserControl
    {
        public VariableRatePrescriptionGeneration_Batches_View()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The sender must be a Button with a ContextMenu. The menu is enabled, anchored and opened
        /// below the button.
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
