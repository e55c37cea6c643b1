/*
 * Code-behind for the row control of one hour in a zone estimate; it only loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.QualeVex;

public partial class ZoneQualeVexEstimate_HourRow_View : UserControl
{
    public ZoneQualeVexEstimate_HourRow_View()
    {
        InitializeComponent();
    }
}
