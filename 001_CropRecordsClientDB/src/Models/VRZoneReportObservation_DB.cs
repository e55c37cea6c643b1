/*
 * Adds the SQL for vrzonereportobservations to the caller's list. Each row links a zone report to
 * an observation, a field and a crop planting.
 */
using CropRecordsClientDB;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
	public static class VRZoneReportObservation_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
            ChangesToMake.Add("CREATE TABLE vrzonereportobservations(vrzonereportobservationid GUID NOT NULL,deleted INTEGER default 0,vrzonereportid GUID NOT NULL,vrzoneobservationid GUID NOT NULL,fieldid GUID NOT NULL,cropplantingid GUID NOT NULL,CONSTRAINT vrzonereportobservations_pkey PRIMARY KEY (vrzonereportobservationid));");
		}

	}
}
