/*
 * Turns a stored revision of a responsibility note into a version-1 sync object for sending; the
 * class attribute ties it to the companyfarmresponsibilitynotes table and LatestVersion is set to
 * 1.
 */
using CropRecordsClientDB.Database;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("companyfarmresponsibilitynotes")]
    public class CompanyFarmResponsibilityNote_Sync : IObj_Sync
    {
		public CompanyFarmResponsibilityNote_Sync()
		{
			ObjectName = "companyfarmresponsibilitynote";
			ObjectNamePlural = "companyfarmresponsibilitynotes";
			LatestVersion = 1;
		}

		protected override object GetSyncObject(Revision revision)
        {
            // The constructor loads the row; a missing row still yields an object carrying the
            // revision's ID with empty fields.
            CompanyFarmResponsibilityNote companyfarmresponsibilitynote = new CompanyFarmResponsibilityNote(revision.DBInfo, revision.RowID);
            companyfarmresponsibilitynote.CompanyFarmResponsibilityNoteID = revision.RowID;
            return ToSyncObject(companyfarmresponsibilitynote, revision);
        }

        public object ToSyncObject(CompanyFarmResponsibilityNote companyfarmresponsibilitynote, Revision revision)
        {
            object retVal = null;
            try
            {
                Obj_CompanyFarmResponsibilityNote_V1 companyfarmresponsibilitynote_V1 = new Obj_CompanyFarmResponsibilityNote_V1();
                companyfarmresponsibilitynote_V1.CompanyFarmResponsibilityNoteID = companyfarmresponsibilitynote.CompanyFarmResponsibilityNoteID;
                
                //Only send full object data if it is not deleted
                if ((companyfarmresponsibilitynote.Deleted == false) && (revision.Deleted == false))
                {
                    companyfarmresponsibilitynote_V1.CompanyID = companyfarmresponsibilitynote.CompanyID;
                    companyfarmresponsibilitynote_V1.FarmID = companyfarmresponsibilitynote.FarmID;
                    companyfarmresponsibilitynote_V1.Season = companyfarmresponsibilitynote.Season;
                    companyfarmresponsibilitynote_V1.Note = companyfarmresponsibilitynote.Note;
                }

                // Any exception before this point is swallowed by the empty catch and the method
                // returns null.
                retVal = companyfarmresponsibilitynote_V1;
            }
            catch
            {
            }

            return retVal;
        }
    }
}
