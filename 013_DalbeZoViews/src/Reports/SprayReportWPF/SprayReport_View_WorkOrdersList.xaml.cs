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
  public class SprayReport_View_WorkOrdersList : UserControl, IComponentConnector
  {
    private bool _contentLoaded;

    public SprayReport_View_WorkOrdersList() => this.InitializeComponent();

    [GeneratedCode("PresentationBuildTasks", "9.0.15.0")]
    [DebuggerNonUserCode]
    public void InitializeComponent()
    {
      if (this._contentLoaded)
        return;
      this._contentLoaded = true;
      Application.LoadComponent(this, new Uri("/JalmeDor;component/views/reports/sprayreportwpf/sprayreport_view_workorderslist.xaml", UriKind.Relative));
    }

    [GeneratedCode("PresentationBuildTasks", "9.0.15.0")]
    [DebuggerNonUserCode]
    internal Delegate _CreateDelegate(Type delegateType, string handler)
    {
      return Delegate.CreateDelegate(delegateType, this, handler);
    }

    [GeneratedCode("PresentationBuildTasks", "9.0.15.0")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerNonUserCode]
    void IComponentConnector.Connect(int connectionId, object target) => this._contentLoaded = true;
  }
}
