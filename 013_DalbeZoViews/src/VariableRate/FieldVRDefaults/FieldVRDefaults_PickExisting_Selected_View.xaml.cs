/*
 * Code-behind for the control that shows one chosen prescription in detail; it only builds the
 * layout defined in XAML.
 */
using CropRecordsClientDB;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.FieldVRDefaults
{
  /// <summary>
  /// Interaction logic for FieldVRDefaults_PickExisting_Selected_View.xaml
  /// </summary>
  public partial class FieldVRDefaults_PickExisting_Selected_View : UserControl
  {
    public FieldVRDefaults_PickExisting_Selected_View()
    {
      InitializeComponent();
    }
  }
}
