/*
 * Code-behind for a row control; its constructor only loads the XAML content.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.AdminSwatMapsHistory;

/// <summary>
/// Interaction logic for AdminSwatMapsHistory_Row_View.xaml
/// </summary>
public partial class AdminSwatMapsHistory_Row_View : UserControl
{
    public AdminSwatMapsHistory_Row_View()
    {
        this.InitializeComponent();
    }
}
