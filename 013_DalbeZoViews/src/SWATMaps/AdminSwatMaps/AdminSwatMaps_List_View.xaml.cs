using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.AdminSwatMaps;

/// <summary>
/// Interaction logic for AdminSwatMaps_View.xaml
/// </summary>
public partial class AdminSwatMaps_View : UserControl
{
    /// <summary>
    /// Initializes the XAML-defined AdminSwatMaps_View.
    /// </summary>
    public AdminSwatMaps_View()
    {
        this.InitializeComponent();
    }
}
