/*
 * Code-behind for the control that lets the user pick an existing map; it holds no logic beyond
 * loading its XAML layout.
 */
using CropRecordsClientDB;
using CropRecordsClientDB.Models;
using CropRecordsWPF;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.FieldVRDefaults
{
  /// <summary>
  /// Interaction logic for FieldVRDefaults_PickExisting_View.xaml
  /// </summary>
  public partial class FieldVRDefaults_PickExisting_View : UserControl
  {
    public FieldVRDefaults_PickExisting_View()
    {
      InitializeComponent();
    }
  }
}
