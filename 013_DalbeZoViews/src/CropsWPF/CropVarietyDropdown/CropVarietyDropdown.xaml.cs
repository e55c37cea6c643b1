/*
 * Code-behind for the crop variety search box: after building and theming the view, it opens the
 * drop-down whenever the box gains focus or receives typed text, so matches show while typing.
 */
using System.Windows;
using System.Windows.Input;
using Wpf.Ui.Appearance;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.CropsWPF.CropVarietyDropdown;

/// <summary>
/// Interaction logic for CropVarietyDropdown.xaml
/// </summary>
public partial class CropVarietyDropdown
{
    public CropVarietyDropdown()
    {
        InitializeComponent();
        InterfaceColourHelper.EnsureAccentColorInitialized();
        ApplicationThemeManager.Apply(this);
    }

    private void Search_Text_Input(object sender, TextCompositionEventArgs e)
    {
        CropVarietyDropdownComboBox.IsDropDownOpen = true;
    }

    private void ComboBox_GotFocus(object sender, RoutedEventArgs e)
    {
        CropVarietyDropdownComboBox.IsDropDownOpen = true;
    }
}
