/*
 * Carries a note's ID, company, farm, season and note text with a change event.
 */
using System;

namespace CropRecordsClientDB
{
    public class CompanyFarmMappingNote_EventArgs : CR_EventArgs
    {
        public Guid CompanyFarmMappingNoteID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
        public string Season = "";
        public string Note = "";
    }
}
