/*
 * Holds the type and text of a layer-prep error for display, raising a property-change notice
 * whenever either is set. Both setters are private, so values arrive only through SetError, called
 * directly or from the constructor.
 */
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
  public class SWATMapsWorkFlowLayerPrepError_ViewModel : ViewModelBase
  {
    private string _errorType = "Error";
    public string ErrorType { get { return _errorType; } private set { _errorType = value; RaisePropertyChanged("ErrorType"); } }

    private string _errorMessage = "";
    public string ErrorMessage { get { return _errorMessage; } private set { _errorMessage = value; RaisePropertyChanged("ErrorMessage"); } }

    public SWATMapsWorkFlowLayerPrepError_ViewModel()
    {
    }

    public SWATMapsWorkFlowLayerPrepError_ViewModel(LayerPrepError layerPrepError)
    {
      SetError(layerPrepError);
    }

    public void SetError(LayerPrepError layerPrepError)
    {
      ErrorType = layerPrepError.MessageType;
      // An empty message type falls back to "Error", the same as the initial default; a null type
      // is kept as null.
      if (ErrorType == "") ErrorType = "Error";
      ErrorMessage = layerPrepError.Message;
    }
  }
}
