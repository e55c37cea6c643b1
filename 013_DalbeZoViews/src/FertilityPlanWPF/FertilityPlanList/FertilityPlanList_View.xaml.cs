/*
 * Code-behind for the fertility plan list user control; its constructor only loads the XAML
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.FertilityPlanWPF.FertilityPlanList
{
    /// <summary>
    /// Interaction logic for FertilityPlanList_View.xaml
    /// </summary>
    public partial class FertilityPlanList_View : UserControl
    {
        public FertilityPlanList_View()
        {
            InitializeComponent();
        }
    }
}
