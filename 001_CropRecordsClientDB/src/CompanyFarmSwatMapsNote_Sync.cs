/*
 * Builds the outgoing sync payload for a note. It loads the row named by a revision's RowID and
 * copies its fields into an Obj_CompanyFarmSwatMapsNote_V1. The attribute and the ObjectName
 * values tie this class to the companyfarmswatmapsnotes table, and LatestVersion 1 matches the
 * single V1 payload type.
 */
using System;
using SQLite = System.Data.SQLite;
using System.Security.Cryptography;
using CropRecordsClientDB;

using CropRecordsPCL;
using CropRecordsPCL.Sync;


using System.Collections.Concurrent;
using Newtonsoft.Json;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;


namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("companyfarmswatmapsnotes")]
    public class CompanyFarmSwatMapsNote_Sync : IObj_Sync
    {
        public CompanyFarmSwatMapsNote_Sync()
            : base()
        {
            ObjectName = "companyfarmswatmapsnote";
            ObjectNamePlural = "companyfarmswatmapsnotes";

            LatestVersion = 1;
        }


        protected override Object GetSyncObject(Revision revision)
        {
            Guid CompanyFarmSwatMapsNoteID = Guid.Empty;
            // An empty RowID makes the constructor skip the query, which yields a blank object.
            if (revision.RowID != Guid.Empty)
            {
                CompanyFarmSwatMapsNoteID = revision.RowID;
            }

            // If the row is missing, Load leaves the fields blank, so the payload carries only the
            // ID.
            CompanyFarmSwatMapsNote companyfarmswatmapsnote = new CompanyFarmSwatMapsNote(revision.DBInfo, CompanyFarmSwatMapsNoteID);

            companyfarmswatmapsnote.CompanyFarmSwatMapsNoteID = CompanyFarmSwatMapsNoteID;

            return ToSyncObject(companyfarmswatmapsnote, revision);
        }


        public Object ToSyncObject(CompanyFarmSwatMapsNote companyfarmswatmapsnote, Revision revision)
        {
            Object obj = null;
            try
            {
                Obj_CompanyFarmSwatMapsNote_V1 obj_CompanyFarmSwatMapsNote_V1 = new Obj_CompanyFarmSwatMapsNote_V1();

                obj_CompanyFarmSwatMapsNote_V1.CompanyFarmSwatMapsNoteID = companyfarmswatmapsnote.CompanyFarmSwatMapsNoteID;

                //if deleted, leave the other fields blank
                if (companyfarmswatmapsnote.Deleted == false && revision.Deleted == false)
                {
                    obj_CompanyFarmSwatMapsNote_V1.CompanyID = companyfarmswatmapsnote.CompanyID;
                    obj_CompanyFarmSwatMapsNote_V1.FarmID = companyfarmswatmapsnote.FarmID;
                    obj_CompanyFarmSwatMapsNote_V1.Season = companyfarmswatmapsnote.Season;
                    obj_CompanyFarmSwatMapsNote_V1.Note = companyfarmswatmapsnote.Note;
                }


                obj = obj_CompanyFarmSwatMapsNote_V1;
            }
            catch
            {

            }

            // Any exception inside the try is swallowed and null is returned, so callers receive
            // null instead of an error.
            return obj;
        }
    }
}
