/*
 * Code-behind for the layer-prep control, which builds its XAML-declared UI; its file-selector
 * Loaded handler and text-change handler both have empty bodies.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
  /// <summary>
  /// Interaction logic for SWATMapsWorkFlowLayerPrep_View.xaml
  /// </summary>
  public partial class SWATMapsWorkFlowLayerPrep_View : UserControl
  {
    public SWATMapsWorkFlowLayerPrep_View()
    {
      InitializeComponent();
    }

    private void SWATMapsWorkFlow_FileSelector_Loaded(object sender, RoutedEventArgs e)
    {
    }

    private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
    {

    }
  }
}
