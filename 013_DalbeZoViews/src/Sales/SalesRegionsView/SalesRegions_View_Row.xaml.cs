/*
 * Code-behind for one sales region row; the constructor only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Sales.SalesRegionsView
{
    public partial class SalesRegions_View_Row : UserControl
    {
        public SalesRegions_View_Row()
        {
            InitializeComponent();
        }
    }
}
