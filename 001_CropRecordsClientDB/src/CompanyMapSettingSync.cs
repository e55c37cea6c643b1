/*
 * Builds the outgoing sync payload for a company map setting row, which is registered under
 * companymapsettings at object version 1. GetSyncObject loads the row that the revision names, and
 * ToSyncObject copies that row into an Obj_CompanyMapSetting_V1.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("companymapsettings")]
    public class CompanyMapSettingSync : IObj_Sync
    {
        public CompanyMapSettingSync() : base()
        {
            this.ObjectName = "companymapsetting";
            this.ObjectNamePlural = "companymapsettings";
            this.LatestVersion = 1;
        }


        protected override object GetSyncObject(Revision revision)
        {
            // CompanyID is set to the revision's row ID. Load already keeps the requested ID even
            // when no row exists, so the payload always carries it.
            var POCO = new CompanyMapSetting(revision.DBInfo, revision.RowID) { CompanyID = revision.RowID };

            return ToSyncObject(POCO, revision);
        }


        public static object ToSyncObject(CompanyMapSetting companymapsetting, Revision revision)
        {
            // Any exception while copying is swallowed, and the caller gets null instead of a
            // payload.
            object ret = null;
            try
            {
                Obj_CompanyMapSetting_V1 obj = new Obj_CompanyMapSetting_V1();
                {
                    obj.CompanyID = companymapsetting.CompanyID;
                    // If either the row or the revision is marked deleted, only CompanyID is sent
                    // and MapSettingsJson stays unset.
                    if (!companymapsetting.Deleted && !revision.Deleted)
                    {
                        obj.MapSettingsJson = companymapsetting.MapSettingsJson;

                    }
                }
                ret = obj;
            }
            catch
            {
            }
            return ret;
        }
    }
}
