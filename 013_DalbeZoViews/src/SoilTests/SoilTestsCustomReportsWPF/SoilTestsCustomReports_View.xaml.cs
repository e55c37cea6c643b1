/*
 * Code-behind for the custom reports view. After loading the XAML it calls the accent colour
 * helper and then applies the current Wpf.Ui application theme to this control.
 */
using CropRecordsWPF.Helper;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Forms;

using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace DalbeZo.Views.SoilTests.SoilTestsCustomReportsWPF
{
    /// <summary>
    /// Interaction logic for SoilTestsCustomReports_View.xaml
    /// </summary>
    public partial class SoilTestsCustomReports_View : System.Windows.Controls.UserControl
    {
        public SoilTestsCustomReports_View()
        {
            this.InitializeComponent();

            // Called before the theme is applied to this control, keeping that order.
            InterfaceColourHelper.EnsureAccentColorInitialized();
            Wpf.Ui.Appearance.ApplicationThemeManager.Apply(this);
        }
    }
}
