/*
 * Code-behind for a settings menu control: clicking a button opens that button's own context menu,
 * anchored directly beneath it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DalbeZo.Views.UserView.CompanySettings;

/// <summary>
///     Interaction logic for CompanySettingsMenu_View.xaml
/// </summary>
public partial class CompanySettingsMenu_View : UserControl
{
    public CompanySettingsMenu_View()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Assumes the sender is a Button that has a ContextMenu. Target and placement are set before
    /// IsOpen, so the menu opens under this button.
    /// </summary>
    private void Button_Click(object sender, RoutedEventArgs e)
    {
        (sender as Button).ContextMenu.IsEnabled = true;
        (sender as Button).ContextMenu.PlacementTarget = sender as Button;
        (sender as Button).ContextMenu.Placement = PlacementMode.Bottom;
        (sender as Button).ContextMenu.IsOpen = true;
    }
}
