/*
 * Turns a stored air drill template into the version 2 sync object that is sent to other clients.
 * GetSyncObject builds the template for the revision's row and passes it to ToSyncObject.
 * ToSyncObject copies every field unless either the row or the revision is marked deleted.
 */
using CropRecordsPCL.Sync;
using System;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("airdrilltemplates")]
    public class AirDrillTemplate_Sync : IObj_Sync
    {
        public AirDrillTemplate_Sync()
        {
            ObjectName = "airdrilltemplate";
            ObjectNamePlural = "airdrilltemplates";
            // Matches the Obj_AirDrillTemplate_V2 object that ToSyncObject builds.
            LatestVersion = 2;
        }
        protected override object GetSyncObject(Revision revision)
        {
            var airdrilltemplate = new AirDrillTemplate(revision.DBInfo, revision.RowID);
            // The revision's ID is set again so the sync object carries it whatever the
            // constructor loaded. This matters for deletes, where the ID is the only field sent.
            airdrilltemplate.AirDrillTemplateID = revision.RowID;

            return ToSyncObject(airdrilltemplate, revision);
        }
        public object ToSyncObject(AirDrillTemplate airdrilltemplate, Revision revision)
        {
            // Stays null if an exception occurs while the fields are copied, so callers must
            // handle a null result.
            object retObject = null;
            try
            {
                var SyncObject = new CropRecordsPCL.Sync.Obj_AirDrillTemplate_V2();
                SyncObject.AirDrillTemplateID = airdrilltemplate.AirDrillTemplateID;

                if (!airdrilltemplate.Deleted && !revision.Deleted) //If it's deleted, all we send is the ID and Deleted info, so that all the clients know to delete it.
                {
                    SyncObject.Manufacturer = airdrilltemplate.Manufacturer;
                    SyncObject.Model = airdrilltemplate.Model;
                    SyncObject.DrillType = airdrilltemplate.DrillType;
                    SyncObject.DrillWidths = airdrilltemplate.DrillWidths;
                    SyncObject.DrillWidthUnit = airdrilltemplate.DrillWidthUnit;
                    SyncObject.RowSpacings = airdrilltemplate.RowSpacings;
                    SyncObject.RowSpacingUnit = airdrilltemplate.RowSpacingUnit;
                    SyncObject.PackerTypesJSON = airdrilltemplate.PackerTypesJSON;
                    SyncObject.Obsolete = airdrilltemplate.Obsolete;
                }
                retObject = SyncObject;
            }
            catch
            {
            }

            return retObject;
        }

    }

}
