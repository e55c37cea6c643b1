/*
 * Code-behind for the control that lists zone estimate history rows; it only loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.QualeVex;

public partial class ZoneQualeVexEstimateHistory_View : UserControl
{
    public ZoneQualeVexEstimateHistory_View()
    {
        InitializeComponent();
    }
}
