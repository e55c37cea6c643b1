/*
 * Code-behind for a WPF user control whose constructor just loads its layout from the paired XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FertilityPlanWPF.FertilityPlanEditor
{
    /// <summary>
    /// Interaction logic for FertilityPlanEditor_View.xaml
    /// </summary>
    public partial class FertilityPlanEditor_View : UserControl
    {
        public FertilityPlanEditor_View()
        {
            // Elements named in the markup stay null until this call finishes.
            InitializeComponent();
        }
    }
}
