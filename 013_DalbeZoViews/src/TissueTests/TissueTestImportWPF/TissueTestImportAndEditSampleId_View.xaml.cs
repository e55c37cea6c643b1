/*
 * Code-behind for the combined import and sample-ID editing view; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.TissueTests.TissueTestImportWPF;

/// <summary>
/// Interaction logic for TissueTestImportAndEditSampleId_View.xaml
/// </summary>
public partial class TissueTestImportAndEditSampleId_View : UserControl
{
    public TissueTestImportAndEditSampleId_View()
    {
        InitializeComponent();
    }
}
