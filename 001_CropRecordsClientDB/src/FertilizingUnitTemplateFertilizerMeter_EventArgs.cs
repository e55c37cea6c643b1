/*
 * Carries the change verb and the two IDs that describe one fertilizing unit template fertilizer
 * meter change; the fields default to Unknown and Guid.Empty.
 */
using System;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class FertilizingUnitTemplateFertilizerMeter_EventArgs : EventArgs
    {
        public CREventTypeVerb EventTypeVerb = CREventTypeVerb.Unknown;
        public Guid FertilizingUnitTemplateID = Guid.Empty;
        public Guid FertilizingUnitTemplateFertilizerMeterID = Guid.Empty;
    }
}
