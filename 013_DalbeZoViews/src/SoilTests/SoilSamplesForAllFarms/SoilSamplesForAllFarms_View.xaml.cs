/*
 * Code-behind that only builds this control's XAML-defined content on construction.
 */
using System.Windows.Controls;
namespace DalbeZo.Views.SoilTests.SoilSamplesForAllFarms;

public partial class SoilSamplesForAllFarms_View : UserControl
{
    public SoilSamplesForAllFarms_View()
    {
        InitializeComponent();
    }
}
