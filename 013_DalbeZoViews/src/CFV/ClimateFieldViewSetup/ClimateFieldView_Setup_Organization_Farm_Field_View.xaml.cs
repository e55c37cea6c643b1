/*
 * Code-behind for a WPF user control; constructing it only loads its XAML markup through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.CFV.ClimateFieldViewSetup;

/// <summary>
/// Interaction logic for ClimateFieldView_Setup_Organization_Farm_Field_View.xaml
/// </summary>
public partial class ClimateFieldView_Setup_Organization_Farm_Field_View : UserControl
{
    public ClimateFieldView_Setup_Organization_Farm_Field_View()
    {
        InitializeComponent();
    }
}
