/*
 * Code-behind for the layer-prep error control; it only builds the UI declared in the matching
 * XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
  /// <summary>
  /// Interaction logic for SWATMapsWorkFlowLayerPrepError_View.xaml
  /// </summary>
  public partial class SWATMapsWorkFlowLayerPrepError_View : UserControl
  {
    public SWATMapsWorkFlowLayerPrepError_View()
    {
      InitializeComponent();
    }
  }
}
