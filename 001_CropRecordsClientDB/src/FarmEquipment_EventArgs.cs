/*
 * Holds the change verb and the three IDs for one farm equipment change, defaulting to Unknown and
 * Guid.Empty.
 */
namespace CropRecordsClientDB
{
    public class FarmEquipment_EventArgs : EventArgs
    {
        public CREventTypeVerb EventTypeVerb = CREventTypeVerb.Unknown;
        public Guid FarmEquipmentID = Guid.Empty;
        public Guid EquipmentID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
    }
}
