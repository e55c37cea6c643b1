/*
 * Carries the ids, season and responsibility of one company-farm responsibility row to event
 * handlers, each defaulting to empty.
 */
using System;



namespace CropRecordsClientDB
{
    public class CompanyFarmResponsibility_EventArgs : CR_EventArgs
    {
		public Guid CompanyFarmResponsibilityID = Guid.Empty;
		public Guid CompanyID = Guid.Empty;
		public Guid FarmID = Guid.Empty;
		public Guid FarmContactID = Guid.Empty;
		public string Season = "";
		public string Responsibilty = "";

    }

}
