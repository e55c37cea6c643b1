/*
 * Builds outgoing version-1 plant group sync objects from local revisions by reloading the row and
 * copying its fields into Obj_PlantGroup_V1.
 */
using System.Data.SQLite;
using Newtonsoft.Json.Linq;
using CropRecordsClientDB;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("plantgroups")]
    public class PlantGroup_Sync : IObj_Sync
    {
         
        public PlantGroup_Sync() : base()
        {
            ObjectName = "plantgroup";
            ObjectNamePlural = "plantgroups";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            PlantGroup plantgroup = new PlantGroup(revision.DBInfo, revision.RowID);
            // Load clears the ID to Guid.Empty when the row is missing, so the revision's RowID is
            // restored to keep the sync object addressed to the right plant group.
            plantgroup.PlantGroupID = revision.RowID;

            object oReturn = ToSyncObject(plantgroup, revision);

            return oReturn;
        }

        public object ToSyncObject(PlantGroup plantgroup, Revision revision)
        {

            object oReturn = null;

            try
            {


                Obj_PlantGroup_V1 PlantGroupItem = new Obj_PlantGroup_V1();


                PlantGroupItem.PlantGroupID = plantgroup.PlantGroupID;

                // A deleted row or a delete revision sends only the ID; any exception makes the
                // method return null.
                if (plantgroup.Deleted == false && revision.Deleted == false)
                {

                    PlantGroupItem.PlantGroupName = plantgroup.PlantGroupName;

                }


                oReturn = PlantGroupItem;
            }
            catch { }

            return oReturn;


        }
    }
}
