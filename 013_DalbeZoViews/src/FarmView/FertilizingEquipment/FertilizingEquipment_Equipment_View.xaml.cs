/*
 * Code-behind for the equipment view; the constructor only builds the control from its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.FertilizingEquipment;

/// <summary>
/// Interaction logic for FertilizingEquipment_Equipment_View.xaml
/// </summary>
public partial class FertilizingEquipment_Equipment_View : UserControl
{
    public FertilizingEquipment_Equipment_View()
    {
        InitializeComponent();
    }
}
