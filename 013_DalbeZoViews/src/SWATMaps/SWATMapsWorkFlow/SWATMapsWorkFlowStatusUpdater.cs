/*
 * Lets other view models push status-message and preview-image changes into a
 * SWATMapsWorkFlowStatus. SetSWATMapsWorkFlowStatus must be called first; until then the null
 * checks drop every update without any error.
 */
using System.Windows.Media;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class SWATMapsWorkFlowStatusUpdater : ISWATMapsWorkFlowStatusUpdater
    {
        private SWATMapsWorkFlowStatus _swatMapsWorkFlowStatus;

        public void SetSWATMapsWorkFlowStatus(SWATMapsWorkFlowStatus swatMapsWorkFlowStatus)
        {
            _swatMapsWorkFlowStatus = swatMapsWorkFlowStatus;
        }

        public void UpdateStatusMessage(string statusMessage)
        {
            if (_swatMapsWorkFlowStatus == null)
            {
                return;
            }
            _swatMapsWorkFlowStatus.StatusMessage = statusMessage;
        }

        public void UpdatePreviewImage(ImageSource previewImage)
        {
            if (_swatMapsWorkFlowStatus == null)
            {
                return;
            }
            _swatMapsWorkFlowStatus.PreviewImage = previewImage;
        }
    }
}
