/*
 * Holds the ID, company, farm, season and note of a responsibility note for a change event.
 */
using System;

namespace CropRecordsClientDB
{
    public class CompanyFarmResponsibilityNote_EventArgs : CR_EventArgs
    {
        public Guid CompanyFarmResponsibilityNoteID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
        public string Season = "";
        public string Note = "";
    }
}
