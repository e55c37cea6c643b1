/*
 * Carries the weed observation ID and the detail ID that identify a changed crop health
 * observation detail.
 */
using System;


namespace CropRecordsClientDB
{
    public class CropHealthObservationDetail_EventArgs : CR_EventArgs
    {

        public Guid WeedObservationID = Guid.Empty;
        public Guid CropHealthObservationDetailID = Guid.Empty;

    }
}
