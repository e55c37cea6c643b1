/*
 * Adds the CREATE TABLE statement for plantstandreportobservations to the caller's list. Each row
 * links a report to an observation, a field and a crop planting. This class has no InitializeData.
 */
using CropRecordsClientDB;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
	public static class PlantStandReportObservation_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
            ChangesToMake.Add("CREATE TABLE plantstandreportobservations(plantstandreportobservationid GUID NOT NULL,deleted INTEGER default 0,plantstandreportid GUID NOT NULL,plantstandobservationid GUID NOT NULL,fieldid GUID NOT NULL,cropplantingid GUID NOT NULL,CONSTRAINT plantstandreportobservations_pkey PRIMARY KEY (plantstandreportobservationid));");
		}

	}
}
