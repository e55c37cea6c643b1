/*
 * Turns a stored air cart template into the version 1 sync object for a revision. GetSyncObject
 * loads the row named by the revision and hands it to ToSyncObject, which copies the fields into
 * an Obj_AirCartTemplate_V1; LatestVersion 1 matches that shape.
 */
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using System;
using Newtonsoft.Json;
using CropRecordsClientDB;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("aircarttemplates")]
    public class AirCartTemplate_Sync : IObj_Sync
    {
        public AirCartTemplate_Sync()
        {
            ObjectName = "aircarttemplate";
            ObjectNamePlural = "aircarttemplates";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            AirCartTemplate account = new AirCartTemplate(revision.DBInfo, revision.RowID);
            // Load clears the ID when no row matches, so it is set again from the revision and the
            // sync object still names the right row.
            account.AirCartTemplateID = revision.RowID;
            return ToSyncObject(account, revision);
        }

        public object ToSyncObject(AirCartTemplate aircarttemplate, Revision revision)
        {
            object retObj = null;
            try
            {
                Obj_AirCartTemplate_V1 aircarttemplate_v1 = new Obj_AirCartTemplate_V1();
                aircarttemplate_v1.AirCartTemplateID = aircarttemplate.AirCartTemplateID;
                // When either the row or the revision is deleted, only the ID is copied, and the
                // other fields keep whatever values the V1 object starts with.
                if (aircarttemplate.Deleted == false && revision.Deleted == false)
                {
                    aircarttemplate_v1.Manufacturer = aircarttemplate.Manufacturer;
                    aircarttemplate_v1.Description = aircarttemplate.Description;
                    aircarttemplate_v1.Model = aircarttemplate.Model;
                    aircarttemplate_v1.MachineControllerTypeID = aircarttemplate.MachineControllerTypeID;
                    aircarttemplate_v1.Obsolete = aircarttemplate.Obsolete;
                }
                retObj = aircarttemplate_v1;
            }
            catch
            {
            }
            // If anything above threw, this returns null instead of a partial object.
            return retObj;
        }
    }
}
