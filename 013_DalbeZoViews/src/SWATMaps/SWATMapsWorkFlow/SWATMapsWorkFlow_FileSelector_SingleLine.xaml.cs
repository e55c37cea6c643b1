/*
 * Code-behind for the single-line file selector control; its only work is building the UI declared
 * in the matching XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
  /// <summary>
  /// Interaction logic for SWATMapsWorkFlow_FileSelector_SingleLine.xaml
  /// </summary>
  public partial class SWATMapsWorkFlow_FileSelector_SingleLine : UserControl
  {
    public SWATMapsWorkFlow_FileSelector_SingleLine()
    {
      InitializeComponent();
    }
  }
}
