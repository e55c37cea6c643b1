/*
 * Code-behind for the soil test summary view; it only loads its XAML-defined components.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SoilTests.SoilTestsSummary;
public partial class SoilTestsSummary_View : UserControl
{
    public SoilTestsSummary_View()
    {
        InitializeComponent();
    }
}
