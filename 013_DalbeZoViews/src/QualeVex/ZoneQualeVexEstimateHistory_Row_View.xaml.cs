/*
 * Code-behind for the row control of one zone estimate history entry; it only loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.QualeVex;

public partial class ZoneQualeVexEstimateHistory_Row_View : UserControl
{
    public ZoneQualeVexEstimateHistory_Row_View()
    {
        InitializeComponent();
    }
}
