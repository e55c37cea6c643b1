using CropRecordsWPF.Helper;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Wpf.Ui.Appearance;

#nullable disable
namespace DalbeZo.Views.Reports.PlantStandAddObservationToReport
{
  public class PlantStandAddObservationToReportView : UserControl, IComponentConnector
  {
    internal ScrollViewer scrollViewer1;
    private bool _contentLoaded;

    public PlantStandAddObservationToReportView()
    {
      this.InitializeComponent();
      InterfaceColourHelper.EnsureAccentColorInitialized();
      ApplicationThemeManager.Apply(this);
    }

    [GeneratedCode("PresentationBuildTasks", "9.0.15.0")]
    [DebuggerNonUserCode]
    public void InitializeComponent()
    {
      if (this._contentLoaded)
        return;
      this._contentLoaded = true;
      Application.LoadComponent(this, new Uri("/JalmeDor;component/views/reports/plantstandreportwpf/plantstandaddobservationtoreport/plantstandaddobservationtoreportview.xaml", UriKind.Relative));
    }

    [GeneratedCode("PresentationBuildTasks", "9.0.15.0")]
    [DebuggerNonUserCode]
    [EditorBrowsable(EditorBrowsableState.Never)]
    void IComponentConnector.Connect(int connectionId, object target)
    {
      if (connectionId == 1)
        this.scrollViewer1 = (ScrollViewer) target;
      else
        this._contentLoaded = true;
    }
  }
}
