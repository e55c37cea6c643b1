/*
 * Turns a fertilizing unit template into the version 1 sync object sent for a revision. For a live
 * row it copies the ID, manufacturer, model and meter type. When either the row or the revision is
 * marked deleted, only the ID is sent. Any exception yields null instead of a partial object.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{

    [Attribute_SyncObjectName_Revision("fertilizingunittemplates")]
    public class FertilizingUnitTemplate_Sync : IObj_Sync
    {

        public FertilizingUnitTemplate_Sync() : base()
        {
            ObjectName = "fertilizingunittemplate";
            ObjectNamePlural = "fertilizingunittemplates";
            // Marks version 1 as the newest format this class produces.
            LatestVersion = 1;
        }

        protected override object? GetSyncObject(Revision revision)
        {
            var fertilizingunittemplate = new FertilizingUnitTemplate(revision.DBInfo, revision.RowID);
            // The ID is set from the revision, so the sync object carries it whatever the load
            // left in the property.
            fertilizingunittemplate.FertilizingUnitTemplateID = revision.RowID;


            return ToSyncObject(fertilizingunittemplate, revision);
        }

        public object? ToSyncObject(FertilizingUnitTemplate fertilizingunittemplate, Revision revision)
        {
            object? syncObj = null;

            try
            {
                var templateV1 = new Obj_FertilizingUnitTemplate_V1();
                templateV1.FertilizingUnitTemplateID = fertilizingunittemplate.FertilizingUnitTemplateID;
                // A deletion sends only the ID, with the other fields left at the sync object's
                // defaults.
                if (!fertilizingunittemplate.Deleted && !revision.Deleted)
                {
                    templateV1.Manufacturer = fertilizingunittemplate.Manufacturer;
                    templateV1.Model = fertilizingunittemplate.Model;
                    templateV1.MeterType = fertilizingunittemplate.MeterType;
                }
                syncObj = templateV1;
            }
            catch { }
            return syncObj;
        }
    }
}
