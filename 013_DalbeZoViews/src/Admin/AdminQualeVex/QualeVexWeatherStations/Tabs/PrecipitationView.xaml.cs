/*
 * Code-behind for the precipitation tab. It only loads its XAML, with no theme or accent setup.
 */
namespace DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations.Tabs;

using System.Windows.Controls;
using DalbeZo.Helper;

/// <summary>
/// Interaction logic for PrecipitationView.xaml.
/// </summary>
public partial class PrecipitationView : UserControl
{
    public PrecipitationView()
    {
        InitializeComponent();
    }
}
