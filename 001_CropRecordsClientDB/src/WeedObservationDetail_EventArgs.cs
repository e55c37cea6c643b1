/*
 * Carries the parent observation ID and the detail ID for change events.
 */
namespace CropRecordsClientDB
{
    public class WeedObservationDetail_EventArgs : CR_EventArgs
    {
        public System.Guid WeedObservationID = System.Guid.Empty;
        public System.Guid WeedObservationDetailID = System.Guid.Empty;
    }
}
