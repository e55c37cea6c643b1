/*
 * Code-behind for a popup user control. It loads the control's XAML layout and exposes
 * PlacementTarget, a bindable dependency property that holds a UIElement. The code shown here only
 * stores that value and returns it.
 */
using CropRecordsWPF;
using SkiaSharp;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FertilityPlanWPF.FertilityPlanEditor
{
    using CropRecordsWPF;
    using System.Windows;
    using System.Windows.Controls;

    public partial class FertilityPlanEditor_View_BlendsPopup : UserControl
    {
        public FertilityPlanEditor_View_BlendsPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registered without metadata, so the default value is null until a binding or a caller
        /// sets it.
        /// </summary>
        public static readonly DependencyProperty PlacementTargetProperty =
            DependencyProperty.Register(
                nameof(PlacementTarget),
                typeof(UIElement),
                typeof(FertilityPlanEditor_View_BlendsPopup));

        public UIElement PlacementTarget
        {
            get => (UIElement)GetValue(PlacementTargetProperty);
            set => SetValue(PlacementTargetProperty, value);
        }
    }
}
