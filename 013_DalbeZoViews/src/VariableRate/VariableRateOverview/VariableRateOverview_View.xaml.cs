/*
 * Code-behind for a control whose button click opens that button's own context menu directly
 * beneath it, rather than waiting for a right-click.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.VariableRateOverview;

public partial class VariableRateOverview_View : UserControl
{
    public VariableRateOverview_View() => InitializeComponent();

    /// <summary>
    /// The sender must be a Button with a ContextMenu, and the menu is anchored to that button
    /// before IsOpen is set.
    /// </summary>
    private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        ((sender as Button)!.ContextMenu!).IsEnabled = true;
        (sender as Button)!.ContextMenu!.PlacementTarget = (sender as Button);
        (sender as Button)!.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
        (sender as Button)!.ContextMenu.IsOpen = true;
    }
}
