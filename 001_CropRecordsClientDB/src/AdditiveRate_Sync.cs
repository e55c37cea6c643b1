/*
 * Builds the outgoing sync payload for an additive rate revision. GetSyncObject loads the row
 * named by the revision, and ToSyncObject copies it into a version 1 sync object. When either the
 * row or the revision is deleted, only the key is filled. The constructor sets the singular and
 * plural object names and version 1 as the latest.
 */
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsPCL.Models;
using System.Globalization;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("additiverates")]
    public class AdditiveRate_Sync : IObj_Sync
    {
        public AdditiveRate_Sync()
        {
            ObjectName = "additiverate";
            ObjectNamePlural = "additiverates";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            // If no row matches, Load keeps the ID and leaves default fields. ToSyncObject then
            // sends those defaults unless the revision is marked deleted.
            AdditiveRate a = new AdditiveRate(revision.DBInfo, revision.RowID);
            a.AdditiveRateID = revision.RowID;
            return ToSyncObject(a, revision);
        }
        public object ToSyncObject(AdditiveRate additiverate, Revision revision)
        {
            object ret = null;
            try
            {
                CropRecordsPCL.Sync.Obj_AdditiveRate_V1 NewObj = new CropRecordsPCL.Sync.Obj_AdditiveRate_V1();
                NewObj.AdditiveRateID = additiverate.AdditiveRateID;

                if (!additiverate.Deleted && !revision.Deleted)// If we are deleting we don't need to send other data 
                {
                    NewObj.AdditiveID = additiverate.AdditiveID;
                    // The format keeps at most three decimals, so 2.12345 becomes "2.123". It uses
                    // the invariant culture's decimal separator, as the receiver reads it.
                    NewObj.HerbicideRate= additiverate.Rate.ToString("0.###", CultureInfo.InvariantCulture);
                    NewObj.HerbicideRateUnit = additiverate.HerbicideRateUnit;
                    NewObj.Formulation = additiverate.Formulation;
                    NewObj.Description = additiverate.Description;

                }
                ret = NewObj;
            }
            catch
            {

            }
            // An exception while building is caught with nothing done, so the method returns null
            // instead of throwing.
            return ret;
        }
        
    }
}
