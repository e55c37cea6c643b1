/*
 * Code-behind for the income rates section view; it only initializes the XAML-defined layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram.YPPIncomeExpenseRates
{
    public partial class YPPIncomeRatesSection_View : UserControl
    {
        public YPPIncomeRatesSection_View()
        {
            InitializeComponent();
        }
    }
}
