/*
 * Carries a change verb and a template ID, defaulting to Unknown and Guid.Empty.
 */
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class FertilizingUnitTemplate_EventArgs : EventArgs
    {

        public CREventTypeVerb EventTypeVerb = CREventTypeVerb.Unknown;

        public Guid FertilizingUnitTemplateID = Guid.Empty;



    }
}
