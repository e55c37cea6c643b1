using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

#nullable disable
namespace DalbeZo.Views.Reports.PlantStandsWPFMainView
{
  public class PlantStandsWPFMainView : UserControl, IComponentConnector
  {
    internal Grid MainGrid;
    private bool _contentLoaded;

    public PlantStandsWPFMainView() => this.InitializeComponent();

    [GeneratedCode("PresentationBuildTasks", "9.0.15.0")]
    [DebuggerNonUserCode]
    public void InitializeComponent()
    {
      if (this._contentLoaded)
        return;
      this._contentLoaded = true;
      Application.LoadComponent(this, new Uri("/JalmeDor;component/views/reports/plantstandreportwpf/plantstandswpfmainview/plantstandswpfmainview.xaml", UriKind.Relative));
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
        this.MainGrid = (Grid) target;
      else
        this._contentLoaded = true;
    }
  }
}
