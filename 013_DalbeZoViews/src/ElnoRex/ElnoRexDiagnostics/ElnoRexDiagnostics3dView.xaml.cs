/*
 * Hosts the 3D diagnostics control and applies the current Wpf.Ui application theme to it after
 * loading its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.ElnoRex.ElnoRexDiagnostics
{
  /// <summary>
  /// Interaction logic for ElnoRexDiagnostics3dView.xaml
  /// </summary>
  public partial class ElnoRexDiagnostics3dView : UserControl
  {
    public ElnoRexDiagnostics3dView()
    {
      InitializeComponent();
      Wpf.Ui.Appearance.ApplicationThemeManager.Apply(this);
    }
  }
}
