/*
 * Code-behind that loads the worker status view's XAML and then applies the application theme to
 * it.
 */
using System.Windows.Controls;
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.ElnoRex.ElnoRexWorkerStatus;

public partial class ElnoRexWorkerStatusView : UserControl {
    public ElnoRexWorkerStatusView() {
        InitializeComponent();
        ApplicationThemeManager.Apply(this);
    }
}
