/*
 * Holds the table definition and an event-argument type for crop-stage rows. CreateTable runs no
 * SQL: it appends the CREATE TABLE statement to the caller's list, to be executed later.
 */
using System;

using System.Data.SQLite;
using System.Xml.Serialization;
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using CropRecordsPCL.Helper;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Carries the three IDs that identify a changed crop-stage row; each stays Guid.Empty unless
    /// set.
    /// </summary>
    public class WeedObservationCropStage_EventArgs : CR_EventArgs
    {
        public System.Guid WeedObservationID = System.Guid.Empty;
        public System.Guid WeedObservationCropStageID = System.Guid.Empty;
        public System.Guid CropPlantingVarietyID = System.Guid.Empty;
    }

    public static class WeedObservationCropStage_DB
    {
        public static void CreateTable(List<String> ChangesToMake)
        {
            // The ID columns are NOT NULL, while cropstage and cropvarietyname may be null.
            // deleted defaults to 0, matching the 1/0 values the row class writes.
            ChangesToMake.Add("CREATE TABLE weedobservationcropstages(" +
                "weedobservationcropstageid GUID NOT NULL," +
                "deleted INTEGER default 0," +
                "weedobservationid GUID NOT NULL," +
                "cropplantingvarietyid GUID NOT NULL," +
                "cropstage Text," +
                "cropvarietyid GUID NOT NULL," +
                "cropvarietyname Text," +
                "CONSTRAINT weedobservationcropstages_pkey PRIMARY KEY (weedobservationcropstageid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
}
