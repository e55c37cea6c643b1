/*
 * Code-behind that loads the user ElnoRex view's XAML and themes it when constructed.
 */
using System.Windows.Controls;
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.ElnoRex.UserElnoRexs;

public partial class UserElnoRexs_View : UserControl {
    public UserElnoRexs_View() {
        InitializeComponent();
        // Apply the custom theme palette
        ApplicationThemeManager.Apply(this);
    }
}
