/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Sales.SalesRegionsView
{
    public partial class SalesRegions_View : UserControl
    {
        public SalesRegions_View()
        {
            InitializeComponent();
        }
    }
}
