/*
 * Code-behind for the income and expense rates screen; it only loads its XAML and declares no
 * fields, handlers or bindings of its own.
 */
using CropRecordsPCL;
using CropRecordsWPF;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram.YPPIncomeExpenseRates
{
    /// <summary>
    /// Interaction logic for YPPIncomeExpenseRates_View.xaml
    /// </summary>
    public partial class YPPIncomeExpenseRates_View : UserControl
    {
        public YPPIncomeExpenseRates_View()
        {
            InitializeComponent();
        }
        
    }
}
