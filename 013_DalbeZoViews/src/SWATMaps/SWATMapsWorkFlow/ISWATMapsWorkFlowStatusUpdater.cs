/*
 * Contract for pushing a status message string and a WPF preview ImageSource to an implementer.
 */
using System.Windows.Media;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;

public interface ISWATMapsWorkFlowStatusUpdater
{
    void UpdateStatusMessage(string statusMessage);
    void UpdatePreviewImage(ImageSource previewImage);
}
