/*
 * Code-behind for a popup control that loads its XAML and exposes a PlacementTarget dependency
 * property, so the element can be set or bound from markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionWPF
{
    public partial class VariableRatePrescriptionWPFView_YearlyNPKSPopup : UserControl
    {
        public VariableRatePrescriptionWPFView_YearlyNPKSPopup()
        {
            this.InitializeComponent();
        }

        public UIElement PlacementTarget { get { return (UIElement)GetValue(PlacementTargetProperty); } set { SetValue(PlacementTargetProperty, value); } }

        /// <summary>
        /// Registered without metadata, so the default is null and changes run no callback.
        /// </summary>
        public static readonly DependencyProperty PlacementTargetProperty = DependencyProperty.Register("PlacementTarget", typeof(UIElement), typeof(VariableRatePrescriptionWPFView_YearlyNPKSPopup));
    }
}
