/*
 * Holds the label and the message of one hydrology-map error for a view to show. Both properties
 * have private setters, so SetError is the only way to change them, and each change calls
 * RaisePropertyChanged with the property's name.
 */
using CropRecordsPCL.WaterModel;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class SWATMapsWorkFlowHydrologyError_ViewModel : ViewModelBase
    {
        private string _errorType = "Error";
        public string ErrorType
        {
            get
            {
                return _errorType;
            }
            private set
            {
                _errorType = value;
                RaisePropertyChanged(nameof(ErrorType));
            }
        }
        private string _errorMessage = "";
        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
            private set
            {
                _errorMessage = value;
                RaisePropertyChanged(nameof(ErrorMessage));
            }
        }
        /// <summary>
        /// Error, Warning and Info map to matching labels. Any other enum value keeps the current
        /// ErrorType, which starts as "Error", while the message is replaced every time.
        /// </summary>
        public void SetError(HydrologyMaps_Error hydrologyMaps_Error)
        {
            ErrorType = hydrologyMaps_Error.ErrorType switch
            {
                HydrologyMaps_Error_Type.Error => "Error",
                HydrologyMaps_Error_Type.Warning => "Warning",
                HydrologyMaps_Error_Type.Info => "Info",
                _ => ErrorType
            };
            ErrorMessage = hydrologyMaps_Error.Message;
        }
    }
}
