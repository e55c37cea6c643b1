/*
 * Code-behind for a WPF user control; its constructor only loads the XAML layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.FertilityPlanWPF
{
    /// <summary>
    /// Interaction logic for FertilityPlanBlendPicker_View.xaml
    /// </summary>
    public partial class FertilityPlanBlendPicker_View : UserControl
    {
        public FertilityPlanBlendPicker_View()
        {
            InitializeComponent();
        }
    }
}
