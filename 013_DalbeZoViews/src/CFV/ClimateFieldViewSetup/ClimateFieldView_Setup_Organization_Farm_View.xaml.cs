/*
 * Code-behind for a WPF user control; constructing it only loads its XAML markup through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.CFV.ClimateFieldViewSetup;

/// <summary>
/// Interaction logic for ClimateFieldView_Setup_Organization_Farm_View.xaml
/// </summary>
public partial class ClimateFieldView_Setup_Organization_Farm_View : UserControl {
    public ClimateFieldView_Setup_Organization_Farm_View() {
        InitializeComponent();
    }
}
