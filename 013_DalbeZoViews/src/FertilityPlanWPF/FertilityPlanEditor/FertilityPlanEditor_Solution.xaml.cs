/*
 * Code-behind for a user control whose constructor only loads the control's XAML-defined content.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.FertilityPlanWPF.FertilityPlanEditor
{
    public partial class FertilityPlanEditor_Solution : UserControl
    {
        public FertilityPlanEditor_Solution()
        {
            InitializeComponent();
        }
    }
}
