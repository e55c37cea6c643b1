/*
 * Converts a seasonal charge revision into a version-1 sync object. GetSyncObject loads the charge
 * from the revision's database and row id, sets the charge id to that row id, then ToSyncObject
 * copies the fields across. For a deleted charge or revision only the id is sent. Any exception
 * while building the object yields null.
 */
using CropRecordsCore;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB;

[Attribute_SyncObjectName_Revision("seasonalcharges")]
public class SeasonalCharge_Sync : IObj_Sync
{
    /// <summary>
    /// Sets the singular and plural object names and marks version 1 as the latest.
    /// </summary>
    public SeasonalCharge_Sync()
    {
        this.ObjectName = "seasonalcharge";
        this.ObjectNamePlural = "seasonalcharges";
        this.LatestVersion = 1;
    }

    protected override object GetSyncObject(Revision revision)
    {
        var seasonalCharge = new SeasonalCharge(revision.DBInfo, revision.RowID);
        // Setting the id from the revision makes the output id equal the revision's row id.
        seasonalCharge.SeasonalChargeID = revision.RowID;

        return this.ToSyncObject(seasonalCharge, revision);
    }

    public object ToSyncObject(SeasonalCharge seasonalCharge, Revision revision)
    {
        object ret = null;
        try
        {
            var obj = new Obj_SeasonalCharge_V1();
            obj.SeasonalChargeID = seasonalCharge.SeasonalChargeID;

            // Example: a charge deleted locally, or a revision marked deleted, gives an object
            // with only SeasonalChargeID set and every other field at its default.
            if (!seasonalCharge.Deleted && !revision.Deleted)
            {
                obj.CompanyID = seasonalCharge.CompanyID;
                obj.GrowerID = seasonalCharge.GrowerID;
                obj.Season = seasonalCharge.Season;
                obj.FarmID = seasonalCharge.FarmID;
                obj.FieldID = seasonalCharge.FieldID;
                obj.CropPlantingID = seasonalCharge.CropPlantingID;
                obj.FieldWorkOrderID = seasonalCharge.FieldWorkOrderID;
                obj.SeasonalChargeType = seasonalCharge.SeasonalChargeType;
                obj.SeasonalChargeDetails = seasonalCharge.SeasonalChargeDetails;
                obj.SeasonalChargeDescription = seasonalCharge.SeasonalChargeDescription;
                obj.TimeStampTicks = seasonalCharge.TimeStampTicks;
                obj.CreatedByContactID = seasonalCharge.CreatedByContactID;
                obj.SeasonalChargeJson = seasonalCharge.SeasonalChargeJson;
                obj.NotChargeable = seasonalCharge.NotChargeable;

            }

            ret = obj;
        }
        catch
        {
        }

        // Null if building the object threw, otherwise the populated object.
        return ret;
    }
}
