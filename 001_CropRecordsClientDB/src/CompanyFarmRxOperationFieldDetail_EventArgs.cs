/*
 * Event payload carrying one field detail's ids and its NotRequired flag, each defaulting to empty
 * or false.
 */
using System;

namespace CropRecordsClientDB
{
    public class CompanyFarmRxOperationFieldDetail_EventArgs : CR_EventArgs
    {
        public Guid CompanyFarmRxOperationFieldDetailID = Guid.Empty;
        public Guid CompanyFarmRxOperationID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
        public bool NotRequired = false;
    }
}
