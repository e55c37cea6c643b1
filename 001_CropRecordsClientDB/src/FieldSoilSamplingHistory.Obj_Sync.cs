/*
 * Builds the outgoing sync payload for a soil sampling history revision. GetSyncObject loads the
 * row named by the revision's RowID, and ToSyncObject copies it into an
 * Obj_FieldSoilSamplingHistory_V1. Only the ID is sent when the revision is a deletion or the row
 * is not in the database.
 */
using System;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    /// <summary>
    /// The revision name matches the table name, while the received-side factory is registered
    /// under the singular "fieldsoilsamplinghistory".
    /// </summary>
    [Attribute_SyncObjectName_Revision("fieldsoilsamplinghistories")]
    public class FieldSoilSamplingHistory_Sync : IObj_Sync
    {
        public FieldSoilSamplingHistory_Sync()
        {
            ObjectName = "fieldsoilsamplinghistory";
            ObjectNamePlural = "fieldsoilsamplinghistories";
            // Version 1 matches the only DTO shape built here, Obj_FieldSoilSamplingHistory_V1.
            LatestVersion = 1;
        }

        protected override object? GetSyncObject(Revision revision)
        {
            FieldSoilSamplingHistory fieldSoilSamplingHistory = new FieldSoilSamplingHistory(revision.DBInfo, revision.RowID);
            return ToSyncObject(fieldSoilSamplingHistory, revision);
        }

        public object? ToSyncObject(FieldSoilSamplingHistory fieldSoilSamplingHistory, Revision revision)
        {
            object? dto = null;
            try
            {
                Obj_FieldSoilSamplingHistory_V1 fieldSoilSamplingHistoryDto = new Obj_FieldSoilSamplingHistory_V1
                {
                    FieldSoilSamplingHistoryID = fieldSoilSamplingHistory.FieldSoilSamplingHistoryID,
                };
                
                // Both checks are needed: a deleted revision sends no data, and a row that is not
                // in the database would otherwise send default values.
                if (!revision.Deleted && fieldSoilSamplingHistory.ExistsInDatabase)
                {
                    fieldSoilSamplingHistoryDto.FieldID = fieldSoilSamplingHistory.FieldID;
                    fieldSoilSamplingHistoryDto.PointNumber = fieldSoilSamplingHistory.PointNumber;
                    fieldSoilSamplingHistoryDto.Lat = fieldSoilSamplingHistory.Lat;
                    fieldSoilSamplingHistoryDto.Lon = fieldSoilSamplingHistory.Lon;
                    fieldSoilSamplingHistoryDto.Sampled = fieldSoilSamplingHistory.Sampled;
                    fieldSoilSamplingHistoryDto.DateCreatedTicks = fieldSoilSamplingHistory.DateCreatedTicks;
                    fieldSoilSamplingHistoryDto.Label = fieldSoilSamplingHistory.Label;
                    fieldSoilSamplingHistoryDto.ContactID = fieldSoilSamplingHistory.ContactID;
                }
                dto = fieldSoilSamplingHistoryDto;
            }
            catch (Exception ex)
            {
                // On failure the error goes to the console and null is returned in place of a
                // payload.
                Console.WriteLine("Error creating sync object for FieldSoilSamplingHistory: " + ex.Message);
            }
            return dto;
        }
    }
}
