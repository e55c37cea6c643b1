/*
 * Carries the key fields of a changed note for event handlers; each field defaults to Guid.Empty
 * or "".
 */
using System;

namespace CropRecordsClientDB
{
    public class CompanyFarmSwatMapsNote_EventArgs : CR_EventArgs
    {
        #region Properties
        public Guid CompanyFarmSwatMapsNoteID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
        public String Season = "";
        public String Note = "";
        #endregion
    }
}
