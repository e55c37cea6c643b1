/*
 * Event data carrying the IDs of a changed land form modification; both default to Guid.Empty.
 */
using System;

namespace CropRecordsClientDB
{
    public class LandFormMod_EventArgs : CR_EventArgs
    {
        public Guid LandFormModID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;
    }

}
