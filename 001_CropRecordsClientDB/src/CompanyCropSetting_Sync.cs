/*
 * Turns a stored revision into the version 1 wire object for company crop settings. GetSyncObject
 * loads the row named by the revision and hands it to ToSyncObject. ToSyncObject copies the id and
 * fills the other fields only when neither the row nor the revision is deleted.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("companycropsettings")]
    public class CompanyCropSetting_Sync : IObj_Sync
    {
        public CompanyCropSetting_Sync() : base()
        {
            ObjectName = "companycropsetting";
            ObjectNamePlural = "companycropsettings";
            LatestVersion = 1;
        }

        protected override Object GetSyncObject(Revision revision)
        {
            CompanyCropSetting companycropsetting = new CompanyCropSetting(revision.DBInfo, revision.RowID);
            // Load clears the id when no row matches, so it is put back to keep the outgoing
            // object tied to the revision.
            companycropsetting.CompanyCropSettingID = revision.RowID;
            return ToSyncObject(companycropsetting, revision);
        }
        /// <summary>
        /// Any exception is swallowed, and null is returned instead of an object.
        /// </summary>
        public Object ToSyncObject(CompanyCropSetting companycropsetting, Revision revision)
        {

            Object output = null;
            try
            {
                Obj_CompanyCropSetting_V1 s = new Obj_CompanyCropSetting_V1();
                s.CompanyCropSettingID = companycropsetting.CompanyCropSettingID;
                //copy to serialization obj
                if (companycropsetting.Deleted == false && revision.Deleted == false)
                {
                    s.CompanyID = companycropsetting.CompanyID;
                    s.CropID = companycropsetting.CropID;
                    s.VRShortName = companycropsetting.VRShortName;
                    s.VRFertLimitGroup = companycropsetting.VRFertLimitGroup;
                    s.VRPrescFileShortName = companycropsetting.VRPrescFileShortName;
                    s.Favorite = companycropsetting.Favorite;
                }
                output = s;
            }
            catch
            {
            }

            return output;
        }
    }
}
