/*
 * Code-behind for the flat-rate expenses section; it holds no logic beyond loading its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram.YPPIncomeExpenseRates
{
    public partial class YPPFlatRateExpensesSection_View : UserControl
    {
        public YPPFlatRateExpensesSection_View()
        {
            InitializeComponent();
        }
    }
}
