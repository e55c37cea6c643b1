/*
 * Code-behind for a second popup user control. Like the blends popup, it loads its XAML and
 * exposes a bindable PlacementTarget dependency property of type UIElement. That property only
 * stores and returns its value.
 */
using CropRecordsWPF;
using SkiaSharp;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FertilityPlanWPF.FertilityPlanEditor
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class FertilityPlanEditor_View_FieldsPopup : UserControl
    {
        public FertilityPlanEditor_View_FieldsPopup()
        {
            InitializeComponent();
        }
        /// <summary>
        /// No metadata is passed, so PlacementTarget reads as null until something assigns it.
        /// </summary>
        public static readonly DependencyProperty PlacementTargetProperty =
            DependencyProperty.Register(
                nameof(PlacementTarget),
                typeof(UIElement),
                typeof(FertilityPlanEditor_View_FieldsPopup));

        public UIElement PlacementTarget
        {
            get => (UIElement)GetValue(PlacementTargetProperty);
            set => SetValue(PlacementTargetProperty, value);
        }
    }
}
