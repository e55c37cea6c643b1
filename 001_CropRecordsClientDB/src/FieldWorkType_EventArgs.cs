/*
 * Event arguments that carry a field work type id, which stays Guid.Empty unless it is set.
 */
namespace CropRecordsClientDB {

    public class FieldWorkType_EventArgs : CR_EventArgs {
        public Guid FieldWorkTypeID = Guid.Empty;
    }
}
