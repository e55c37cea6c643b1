/*
 * Code-behind for the auto-generate file selector control; its only work is building the UI
 * declared in the matching XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
  /// <summary>
  /// Interaction logic for SWATMapsWorkFlow_FileSelectorAutoGenerate.xaml
  /// </summary>
  public partial class SWATMapsWorkFlow_FileSelectorAutoGenerate : UserControl
  {
    public SWATMapsWorkFlow_FileSelectorAutoGenerate()
    {
      InitializeComponent();
    }
  }
}
