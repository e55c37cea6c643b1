/*
 * Code-behind for a print menu user control. After loading its XAML, it makes sure the shared
 * accent colour is initialised and then applies the application theme to this control.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using SkiaSharp;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FertilityPlanWPF.FertilityPlanEditor
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class FertilityPlanPrintMenu : UserControl
    {
        public FertilityPlanPrintMenu()
        {
            InitializeComponent();
            CropRecordsWPF.Helper.InterfaceColourHelper.EnsureAccentColorInitialized();
            Wpf.Ui.Appearance.ApplicationThemeManager.Apply(this);
        }
    }
}
