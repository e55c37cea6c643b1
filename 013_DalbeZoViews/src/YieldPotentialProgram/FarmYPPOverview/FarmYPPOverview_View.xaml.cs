/*
 * Code-behind for the farm overview control. Besides building the XAML content, it handles a
 * button click by selecting that button's bound object in the crop-year combo box and closing the
 * drop-down.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram.FarmYPPOverview
{
    /// <summary>
    /// Interaction logic for FarmYPPOverview_View.xaml
    /// </summary>
    public partial class FarmYPPOverview_View : UserControl
    {
        public FarmYPPOverview_View()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {

            // The clicked button's DataContext becomes the combo box selection, so a button bound
            // to a year entry selects that entry.
            comboBoxCropYear.SelectedItem = (sender as Button).DataContext;
            comboBoxCropYear.IsDropDownOpen = false; // Close the dropdown

        }
    }
}
