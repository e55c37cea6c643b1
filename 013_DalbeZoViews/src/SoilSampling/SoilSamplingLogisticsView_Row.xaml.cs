/*
 * A row user control whose constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SoilSampling;

public partial class SoilSamplingLogisticsView_Row : UserControl
{
  public SoilSamplingLogisticsView_Row()
  {
    InitializeComponent();
  }
}
