/*
 * Code-behind for the import results view. It loads its XAML and registers a PlacementTarget
 * dependency property of type UIElement, so an owning view can bind an element into this control
 * through markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.TissueTests.TissueTestImportWPF;

/// <summary>
/// Interaction logic for TissueTestImport_ResultsView.xaml
/// </summary>
public partial class TissueTestImport_ResultsView : UserControl
{
    public TissueTestImport_ResultsView()
    {
        InitializeComponent();
    }

    public UIElement PlacementTarget
    {
        get { return (UIElement)GetValue(PlacementTargetProperty); }
        set { SetValue(PlacementTargetProperty, value); }
    }

    public static readonly DependencyProperty PlacementTargetProperty =
        DependencyProperty.Register("PlacementTarget",
            typeof(UIElement),
            typeof(TissueTestImport_ResultsView));
}
