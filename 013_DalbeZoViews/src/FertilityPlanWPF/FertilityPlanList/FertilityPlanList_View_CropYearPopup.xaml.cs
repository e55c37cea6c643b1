/*
 * Code-behind for the crop year popup control. Besides loading its XAML, it adds a PlacementTarget
 * dependency property of type UIElement that a containing view can bind. It is registered without
 * metadata, so it reads null until set.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FertilityPlanWPF.FertilityPlanList
{
    /// <summary>
    /// Interaction logic for FertilityPlanList_View_CropYearPopup.xaml
    /// </summary>
    public partial class FertilityPlanList_View_CropYearPopup : UserControl
    {

        public static readonly DependencyProperty PlacementTargetProperty =
            DependencyProperty.Register(
               "PlacementTarget",
               typeof(UIElement),
               typeof(FertilityPlanList_View_CropYearPopup)
            );
        public UIElement PlacementTarget
        {
            get => (UIElement)GetValue(PlacementTargetProperty);
            set => SetValue(PlacementTargetProperty, value);
        }

        public FertilityPlanList_View_CropYearPopup()
        {
            InitializeComponent();
        }
    }
}
