/*
 * Code-behind for the variable-rate expenses section view; it only initializes its XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram.YPPIncomeExpenseRates
{
    public partial class YPPVRExpenseRatesSection_View : UserControl
    {
        public YPPVRExpenseRatesSection_View()
        {
            InitializeComponent();
        }
    }
}
