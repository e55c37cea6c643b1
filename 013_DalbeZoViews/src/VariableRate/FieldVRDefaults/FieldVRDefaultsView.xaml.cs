/*
 * Code-behind for the field variable-rate defaults control; its constructor only loads the layout
 * defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.FieldVRDefaults
{
  /// <summary>
  /// Interaction logic for FieldVRDefaultsView.xaml
  /// </summary>
  public partial class FieldVRDefaultsView : UserControl
  {
    public FieldVRDefaultsView()
    {
      InitializeComponent();
    }
  }
}
