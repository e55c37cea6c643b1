/*
 * Implements the layer-prep logger by appending messages to, or clearing, the view model's log
 * text, with each change run through the view model's UI-thread runner.
 */
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep;
using System;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
  public class LayerPrepLogger : ILayerPrepLogger
  {
    private SWATMapsWorkFlowLayerPrep_ViewModel _layerPrepViewModel;

    public LayerPrepLogger(SWATMapsWorkFlowLayerPrep_ViewModel layerPrepViewModel)
    {
      _layerPrepViewModel = layerPrepViewModel;
    }

    public void Log(string msg)
    {
      _layerPrepViewModel.RunOnUIThread(delegate ()
      {
        // A newline follows each message, so successive calls build one line per message.
        _layerPrepViewModel.LayerPrepLogs += msg + System.Environment.NewLine;
      });
    }

    public void ClearLogs()
    {
      _layerPrepViewModel.RunOnUIThread(delegate () {
        _layerPrepViewModel.LayerPrepLogs = "";
      });
    }
  }
}
