/*
 * Supplies the weedobservations CREATE statement to the caller's list of schema changes;
 * InitializeData inserts no starting rows.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    /// <summary>
    /// The weedobservations table: the columns of the weed observation sync object.
    /// </summary>
    public static class WeedObservation_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // Every id column is GUID NOT NULL with no default, so inserts must supply all six
            // ids, while observationdate is an INTEGER defaulting to 0; weedobservationid is the
            // primary key.
            ChangesToMake.Add("CREATE TABLE weedobservations(weedobservationid GUID NOT NULL,deleted INTEGER DEFAULT 0,cropplantingid GUID NOT NULL,observationdate INTEGER DEFAULT 0,observationtype TEXT,severity TEXT,fieldmapfilereferenceid GUID NOT NULL,fieldvolunteerrating TEXT,notes TEXT,farmcontactid GUID NOT NULL,complete INTEGER DEFAULT 0,fieldid GUID NOT NULL,fieldoperationid GUID NOT NULL,weedobservationrequestid GUID NOT NULL,gpslocationid GUID NOT NULL,CONSTRAINT weedobservations_pkey PRIMARY KEY (weedobservationid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
}
