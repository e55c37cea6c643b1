using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.Geoprospectors;

/// <summary>
/// Interaction logic for GeoprospectorsTab_View.xaml
/// </summary>
public partial class GeoprospectorsTab_View : UserControl
{
    /// <summary>
    /// Tab view; its list and commands come from GeoprospectorsTab_ViewModel.
    /// </summary>
    public GeoprospectorsTab_View()
    {
        InitializeComponent();
    }
}
