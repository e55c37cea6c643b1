/*
 * Code-behind for a WPF control that opens a popup of extra actions and sends each button click in
 * it to a command on the ElnoRexConnectViewModel held in DataContext, matched by the button's
 * string Tag, then closes the popup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Wpf.Ui.Appearance;
using UserControl = System.Windows.Controls.UserControl;

namespace DalbeZo.Views.ElnoRex.ElnoRexConnect;

public partial class ElnoRexConnectView : UserControl
{
    public ElnoRexConnectView()
    {
        InitializeComponent();
        ApplicationThemeManager.Apply(this);
    }

    private void MoreButton_Click(object sender, RoutedEventArgs e)
    {
        MorePopup.IsOpen = true;
    }

    private void MenuItem_Click(object sender, RoutedEventArgs e)
    {
        // If the sender is not a Button or the DataContext is not that view model, nothing runs
        // and the popup stays open.
        if (sender is Button btn && DataContext is ElnoRexConnectViewModel vm)
        {
            // A null or unmatched Tag runs no command but still closes the popup.
            switch ((btn.Tag as string))
            {
                case "ToggleArchivedElnoRexVisibility":
                    vm.ShowActiveElnoRexsCommand.Execute(null);
                    // The label is read after Execute, so it follows whatever ShowActiveElnoRexs
                    // value the command leaves; true gives "Show Unarchived".
                    btn.Content = vm.ShowActiveElnoRexs ? "Show Unarchived" : "Show Archived";
                    break;
                case "ViewCompletedOperations":
                    vm.ViewCompletedOperationsCommand.Execute(null);
                    break;
                case "ViewWorkerStatus":
                    vm.ViewWorkerStatusCommand.Execute(null);
                    break;
                case "OpenElnoRexFarmList":
                    vm.OpenElnoRexFarmListCommand.Execute(null);
                    break;
            }

            MorePopup.IsOpen = false;
        }

    }
}
