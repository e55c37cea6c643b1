/*
 * Code-behind for a user control that, besides loading its XAML, only adds a bindable
 * PlacementTarget property holding a UIElement.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.SoilTests.SoilTestPrintReportWPF;

/// <summary>
///     Interaction logic for SoilTestPrintReport_View_ChooseCustomReportPopup.xaml
/// </summary>
public partial class SoilTestPrintReport_View_ChooseCustomReportPopup : UserControl
{
    #region Member Variables

    /// <summary>
    /// Registered without metadata, so its value is null until set or bound; the wrapper property
    /// below only calls GetValue and SetValue.
    /// </summary>
    public static readonly DependencyProperty PlacementTargetProperty = DependencyProperty.Register("PlacementTarget", typeof(UIElement), typeof(SoilTestPrintReport_View_ChooseCustomReportPopup));

    #endregion

    #region Constructors

    public SoilTestPrintReport_View_ChooseCustomReportPopup()
    {
        InitializeComponent();
    }

    #endregion

    #region Public Properties

    public UIElement PlacementTarget
    {
        get => (UIElement)GetValue(PlacementTargetProperty);
        set => SetValue(PlacementTargetProperty, value);
    }

    #endregion
}
