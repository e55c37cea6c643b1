/*
 * Code-behind for the popup used to pick tests for a report. It adds one bindable property,
 * PlacementTarget, so XAML can bind an element to the control.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsWPF;
using CropRecordsClientDB;

namespace DalbeZo.Views.TissueTests.TissueTestPrintReportWPF
{
    /// <summary>
    /// TissueTestPrintReport_View_TestsPopup.xaml 的互動邏輯
    /// </summary>
    public partial class TissueTestPrintReport_View_TestsPopup : UserControl
    {
        /// <summary>
        /// Registered with no metadata, so the value is null until it is set or bound; the CLR
        /// wrapper below only forwards to GetValue and SetValue.
        /// </summary>
        public static readonly DependencyProperty PlacementTargetProperty = DependencyProperty.Register("PlacementTarget", typeof(UIElement), typeof(TissueTestPrintReport_View_TestsPopup));

        public UIElement PlacementTarget
        {
            get
            {
                return (UIElement)GetValue(PlacementTargetProperty);
            }
            set
            {
                SetValue(PlacementTargetProperty, value);
            }
        }

        public TissueTestPrintReport_View_TestsPopup()
        {
            InitializeComponent();
        }
    }
}
