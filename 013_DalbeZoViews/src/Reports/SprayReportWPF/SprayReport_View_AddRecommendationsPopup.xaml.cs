using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

#nullable disable
namespace DalbeZo.Views.Reports.SprayReportWPF
{
  public class SprayReport_View_AddRecommendationsPopup : UserControl, IComponentConnector
  {
    internal SprayReport_View_AddRecommendationsPopup SprayReport_View_AddRecommendationsPopupRoot;
    public static readonly DependencyProperty PlacementTargetProperty = DependencyProperty.Register(nameof (PlacementTarget), typeof (UIElement), typeof (SprayReport_View_AddRecommendationsPopup));
    private bool _contentLoaded;

    public SprayReport_View_AddRecommendationsPopup() => this.InitializeComponent();

    public UIElement PlacementTarget
    {
      get => (UIElement) this.GetValue(SprayReport_View_AddRecommendationsPopup.PlacementTargetProperty);
      set => this.SetValue(SprayReport_View_AddRecommendationsPopup.PlacementTargetProperty, value);
    }

    [GeneratedCode("PresentationBuildTasks", "9.0.15.0")]
    [DebuggerNonUserCode]
    public void InitializeComponent()
    {
      if (this._contentLoaded)
        return;
      this._contentLoaded = true;
      Application.LoadComponent(this, new Uri("/JalmeDor;component/views/reports/sprayreportwpf/sprayreport_view_addrecommendationspopup.xaml", UriKind.Relative));
    }

    [GeneratedCode("PresentationBuildTasks", "9.0.15.0")]
    [DebuggerNonUserCode]
    internal Delegate _CreateDelegate(Type delegateType, string handler)
    {
      return Delegate.CreateDelegate(delegateType, this, handler);
    }

    [GeneratedCode("PresentationBuildTasks", "9.0.15.0")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    void IComponentConnector.Connect(int connectionId, object target)
    {
      if (connectionId == 1)
        this.SprayReport_View_AddRecommendationsPopupRoot = (SprayReport_View_AddRecommendationsPopup) target;
      else
        this._contentLoaded = true;
    }
  }
}
