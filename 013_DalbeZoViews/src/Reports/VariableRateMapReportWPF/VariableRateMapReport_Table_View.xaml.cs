/*
 * Builds the table view from its XAML, initializes the shared accent colour, then applies the
 * application theme to the control.
 */
using CropRecordsWPF.Helper;
namespace DalbeZo.Views.Reports.VariableRateMapReportWPF {
    using System.Windows;
    using System.Windows.Controls;
    using Wpf.Ui.Appearance;

    /// <summary>
    /// Interaction logic for VariableRateMapReport_Table_View.xaml
    /// </summary>
    public partial class VariableRateMapReport_Table_View : UserControl {
        public VariableRateMapReport_Table_View() {
            this.InitializeComponent();
            InterfaceColourHelper.EnsureAccentColorInitialized();
            // Comes after InitializeComponent so the theme reaches the controls the XAML created.
            ApplicationThemeManager.Apply(this);
        }
    }
}
