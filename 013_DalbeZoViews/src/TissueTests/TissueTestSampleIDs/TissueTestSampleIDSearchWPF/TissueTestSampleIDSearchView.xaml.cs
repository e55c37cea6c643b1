/*
 * Code-behind for the sample ID search control; it only builds the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.TissueTests.TissueTestSampleIDs.TissueTestSampleIDSearchWPF;

/// <summary>
/// Interaction logic for TissueTestSampleIDSearchView.xaml
/// </summary>
public partial class TissueTestSampleIDSearchView : UserControl
{
    public TissueTestSampleIDSearchView()
    {
        InitializeComponent();
    }
}
