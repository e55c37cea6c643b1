/*
 * Code-behind for the crop plantings page: applies the app theme and accent colour at
 * construction, and lets buttons inside the crop-year drop-down pick their item.
 */
using System.Windows;
using System.Windows.Controls;
using Wpf.Ui.Appearance;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.CropsWPF.FarmCropPlantings
{
    /// <summary>
    /// Interaction logic for FarmCropPlantingsView.xaml
    /// </summary>
    public partial class FarmCropPlantingsView : UserControl
    {
        public FarmCropPlantingsView()
        {
            InitializeComponent();
            InterfaceColourHelper.EnsureAccentColorInitialized();
            ApplicationThemeManager.Apply(this);
        }

        /// <summary>
        /// Selects the clicked button's data item in the crop-year combo box and closes the
        /// drop-down; a sender that is not a Button selects null.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            comboBoxCropYear.SelectedItem = (sender as Button)?.DataContext;
            comboBoxCropYear.IsDropDownOpen = false;
        }
    }
}
