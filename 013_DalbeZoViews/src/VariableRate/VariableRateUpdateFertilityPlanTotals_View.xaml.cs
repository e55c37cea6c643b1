/*
 * Code-behind for a user control whose only logic is loading its XAML. The blend picker view model
 * returns this type from WPFViewType.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using OxyPlot;
using SkiaSharp;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class VariableRateUpdateFertilityPlanTotals_View : UserControl
    {
        public VariableRateUpdateFertilityPlanTotals_View()
        {
            InitializeComponent();
        }
    }
}
