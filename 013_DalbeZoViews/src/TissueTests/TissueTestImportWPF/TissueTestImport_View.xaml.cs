using System.Windows.Controls;

namespace DalbeZo.Views.TissueTests.TissueTestImportWPF;

/// <summary>
/// Interaction logic for TissueTestImport_View.xaml
/// </summary>
public partial class TissueTestImport_View : UserControl
{
    public TissueTestImport_View()
    {
        InitializeComponent();
    }
}
