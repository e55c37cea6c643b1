/*
 * Reports workflow status to the layer-prep view model as a status message and a progress bar
 * value, with each change made inside the view model's UI-thread runner.
 */
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep;
using System.Windows;
using System.Windows.Controls;
using CropRecordsPCL.SwatMaps.WorkFlow;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
  public class LayerPrepWorkFlowStatusUpdater : IWorkFlowStatusUpdater
  {
    private SWATMapsWorkFlowLayerPrep_ViewModel _layerPrepViewModel;

    public LayerPrepWorkFlowStatusUpdater(SWATMapsWorkFlowLayerPrep_ViewModel layerPrepViewModel)
    {
      _layerPrepViewModel = layerPrepViewModel;
    }

    public void UpdateStatusMessage(string statusMessage)
    {
      _layerPrepViewModel.RunOnUIThread(delegate ()
      {
        _layerPrepViewModel.State.Status.StatusMessage = statusMessage;
      });
    }

    public void UpdateProgress(int numSteps)
    {
      _layerPrepViewModel.RunOnUIThread(delegate () {
        for (int i = 0; i < numSteps; i++)
        {
          // Progress is capped at the maximum: with progress 8, maximum 10 and numSteps 5, only
          // two increments apply, leaving 10; zero or negative numSteps adds nothing.
          if (_layerPrepViewModel.ProgressBarProgress < _layerPrepViewModel.ProgressBarMaximum)
          {
            _layerPrepViewModel.ProgressBarProgress += 1;
          }
        }
      });
    }

    public void ResetProgress()
    {
      _layerPrepViewModel.RunOnUIThread(delegate () {
        _layerPrepViewModel.ProgressBarProgress = 0;
      });
    }

    public void SetMaxProgress()
    {
      _layerPrepViewModel.RunOnUIThread(delegate () {
        // Jumps straight to full, whatever the step count so far.
        _layerPrepViewModel.ProgressBarProgress = _layerPrepViewModel.ProgressBarMaximum;
      });
    }

    public void UpdateStatusMessageAndProgress(string statusMessage, int numSteps)
    {
      // These are two separate UI-thread dispatches, and the message update is requested first.
      UpdateStatusMessage(statusMessage);
      UpdateProgress(numSteps);
    }
  }
}
