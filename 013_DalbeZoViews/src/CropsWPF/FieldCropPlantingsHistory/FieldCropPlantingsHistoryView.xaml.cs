/*
 * Code-behind for the field's crop history view. After loading its XAML, it ensures the accent
 * colour is initialized and then applies the application theme.
 */
using System.Windows;
using System.Windows.Controls;
using Wpf.Ui.Appearance;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.CropsWPF.FieldCropPlantingsHistory
{
    /// <summary>
    /// Interaction logic for FieldCropPlantingsHistoryView.xaml
    /// </summary>
    public partial class FieldCropPlantingsHistoryView : UserControl
    {
        public FieldCropPlantingsHistoryView()
        {
            InitializeComponent();
            InterfaceColourHelper.EnsureAccentColorInitialized();
            ApplicationThemeManager.Apply(this);
        }
    }
}
