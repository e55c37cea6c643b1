/*
 * Code-behind for the yield map view; it loads its XAML and holds no other logic, so layout and
 * bindings live in the markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram
{
    /// <summary>
    /// Interaction logic for YieldPotentialProgramViewOnly_YieldMap_View.xaml
    /// </summary>
    public partial class YieldPotentialProgramViewOnly_YieldMap_View : UserControl
    {
        public YieldPotentialProgramViewOnly_YieldMap_View()
        {
            InitializeComponent();
        }
    }
}
