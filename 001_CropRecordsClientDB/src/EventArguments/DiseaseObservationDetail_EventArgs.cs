/*
 * Event data naming the changed disease observation detail and its weed observation.
 */
using System;

namespace CropRecordsClientDB.EventArguments
{
    public class DiseaseObservationDetail_EventArgs : CR_EventArgs
    {
        public Guid WeedObservationID = Guid.Empty;
        public Guid DiseaseObservationDetailID = Guid.Empty;
    }
}
