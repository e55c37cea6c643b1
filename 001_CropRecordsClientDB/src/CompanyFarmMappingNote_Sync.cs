/*
 * Turns a stored note into the versioned object sent out during sync. It is registered under the
 * plural table name with version 1.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Enums;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("companyfarmmappingnotes")]
    public class CompanyFarmMappingNote_Sync : IObj_Sync
    {
        public CompanyFarmMappingNote_Sync()
        {
            ObjectName = "companyfarmmappingnote";
            ObjectNamePlural = "companyfarmmappingnotes";
            LatestVersion = 1;
        }

        /// <summary>
        /// Loads the note named by the revision and converts it. If no row is found, Load still
        /// keeps the requested ID, so the result carries that ID.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            var newcompanyfarmmappingnote = new CompanyFarmMappingNote(revision.DBInfo, revision.RowID);
            newcompanyfarmmappingnote.CompanyFarmMappingNoteID = revision.RowID;

            return ToSyncObject(newcompanyfarmmappingnote, revision);
        }

        public object ToSyncObject(CompanyFarmMappingNote companyfarmmappingnote, Revision revision)
        {
            object newobj = null;

            try
            {
                newobj = new Obj_CompanyFarmMappingNote_V1()
                {
                    CompanyFarmMappingNoteID = companyfarmmappingnote.CompanyFarmMappingNoteID
                };
                // A note deleted on either the row or the revision is sent with only its ID.
                if (!companyfarmmappingnote.Deleted && !revision.Deleted)
                {
                    var newobjcfmn = (Obj_CompanyFarmMappingNote_V1)newobj;
                    newobjcfmn.CompanyID = companyfarmmappingnote.CompanyID;
                    newobjcfmn.FarmID = companyfarmmappingnote.FarmID;
                    newobjcfmn.Season = companyfarmmappingnote.Season;
                    newobjcfmn.Note = companyfarmmappingnote.Note;
                }
            }
            catch
            {
            }

            // Any exception while building is swallowed, so the result can be null or carry only
            // the ID.
            return newobj;
        }
      
    }
}
