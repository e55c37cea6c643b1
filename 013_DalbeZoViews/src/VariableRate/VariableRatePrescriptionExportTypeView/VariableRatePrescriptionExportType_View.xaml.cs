/*
 * Code-behind for the export type chooser. Besides loading the XAML, it opens a button's context
 * menu directly below the button when the button is clicked.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionExportTypeView
{
    /// <summary>
    /// Interaction logic for VariableRatePrescriptionExportType_View.xaml
    /// </summary>
    public partial class VariableRatePrescriptionExportType_View : UserControl
    {
        public VariableRatePrescriptionExportType_View()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Expects sender to be a Button with a ContextMenu attached; the menu is enabled before it
        /// is positioned and opened.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ((sender as Button).ContextMenu).IsEnabled = true;
            (sender as Button).ContextMenu.PlacementTarget = (sender as Button);
            (sender as Button).ContextMenu.Placement =  System.Windows.Controls.Primitives.PlacementMode.Bottom;
            (sender as Button).ContextMenu.IsOpen = true;
        }
    }
}
