/*
 * Code-behind for the fertilizing equipment view: the constructor builds the control from XAML,
 * and the combo box selection handler takes no action.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.FertilizingEquipment;

/// <summary>
/// Interaction logic for FertilizingEquipment_View.xaml
/// </summary>
public partial class FertilizingEquipment_View : UserControl
{
    public FertilizingEquipment_View()
    {
        InitializeComponent();
    }

    private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {

    }
}
