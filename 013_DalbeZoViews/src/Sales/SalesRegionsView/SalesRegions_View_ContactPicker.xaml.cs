/*
 * Code-behind for the contact picker control; its constructor only builds the content defined in
 * its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Sales.SalesRegionsView
{
    public partial class SalesRegions_View_ContactPicker : UserControl
    {
        public SalesRegions_View_ContactPicker()
        {
            InitializeComponent();
        }
    }
}
