/*
 * Converts crop planting variety rows to and from the version 1 sync object.
 * CropPlantingVariety_Sync builds the outgoing Obj_CropPlantingVariety_V1 for a revision, and
 * sends only the ID when the row or the revision is deleted. On receipt,
 * Obj_CropPlantingVariety_Factory hands each revision to Obj_CropPlantingVariety_V1_Factory, which
 * deserializes the JSON. One overload of that factory saves a full CropPlantingVariety at once;
 * the other queues a CropPlantingVariety_FastUpdate and its revision row for a batched write. Rate
 * travels as invariant-culture text and is parsed back into a double.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System.Globalization;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("cropplantingvarieties")]
    public class CropPlantingVariety_Sync : IObj_Sync
    {
        public CropPlantingVariety_Sync()
        {
            // The singular name matches the Attribute_SyncObjectName_Received value on the factory
            // below, and the plural matches the table named in the attribute above.
            ObjectName = "cropplantingvariety";
            ObjectNamePlural = "cropplantingvarieties";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            // The initializer runs after the constructor, so the sync object always carries
            // revision.RowID as its ID.
            var obj = new CropPlantingVariety(revision.DBInfo, revision.RowID) { CropPlantingVarietyID = revision.RowID };
            return ToSyncObject(obj, revision);
        }

        public object ToSyncObject(CropPlantingVariety cropplantingvariety, Revision revision)
        {

            // This stays null if building the object throws, because the catch below returns it
            // unchanged.
            object returnvalue = null;
            try
            {
                Obj_CropPlantingVariety_V1 retval1 = new Obj_CropPlantingVariety_V1();
                retval1.CropPlantingVarietyID = cropplantingvariety.CropPlantingVarietyID;
                // For a deleted row or a deleted revision only the ID is filled in; every other
                // field keeps the default from Obj_CropPlantingVariety_V1.
                if (!(cropplantingvariety.Deleted || revision.Deleted))
                {
                    retval1.CropPlantingID = cropplantingvariety.CropPlantingID;
                    retval1.CropVarietyDescription = cropplantingvariety.CropVarietyDescription;
                    retval1.CropVarietyID = cropplantingvariety.CropVarietyID;
                    // Up to six decimals with trailing zeros dropped, e.g. 2.5 becomes "2.5" and
                    // 1.0 becomes "1"; it always uses a dot as the decimal separator.
                    retval1.Rate = cropplantingvariety.Rate.ToString("0.######", CultureInfo.InvariantCulture);
                    retval1.RateUnit = cropplantingvariety.RateUnit;
                    retval1.CropVarietyName = cropplantingvariety.CropVarietyName;

                }

                returnvalue = retval1;

            }
            catch
            {

            }
            return returnvalue;

        }
    }


    [Attribute_SyncObjectName_Received("cropplantingvariety")]
    [SRDISingleton]
    class Obj_CropPlantingVariety_Factory : IObj_Factory
    {
        Obj_CropPlantingVariety_V1_Factory zp;

        public Obj_CropPlantingVariety_Factory(Obj_CropPlantingVariety_V1_Factory obj_CropPlantingVariety_V1_Factory)
        {
            zp = obj_CropPlantingVariety_V1_Factory;
        }

        /// <summary>
        /// Received revisions always take the fast-update path: the row and its revision are
        /// appended to FastUpdates, and nothing is written to the database here.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return zp.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    class Obj_CropPlantingVariety_V1_Factory
    {
        /// <summary>
        /// Immediate path: builds a full CropPlantingVariety and saves it together with a database
        /// revision derived from the received one.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult retval1 = new ProcessRevisionResult();

            try
            {
                Obj_CropPlantingVariety_V1 obj = JsonConvert.DeserializeObject<Obj_CropPlantingVariety_V1>(revision.ObjectData);
                // The object is built from the incoming ID before its fields are overwritten, so
                // any field not assigned below keeps whatever the constructor set.
                CropPlantingVariety cropPlantingVariety = new CropPlantingVariety(revision.DBInfo,obj.CropPlantingVarietyID);
                cropPlantingVariety.CropPlantingID = obj.CropPlantingID;
                cropPlantingVariety.CropPlantingVarietyID = obj.CropPlantingVarietyID;
                cropPlantingVariety.CropVarietyDescription = obj.CropVarietyDescription;
                cropPlantingVariety.CropVarietyName = obj.CropVarietyName;
                cropPlantingVariety.CropVarietyID = obj.CropVarietyID;
                double value = 0;
                // A missing or unparsable Rate leaves the rate as the constructor set it and does
                // not fail the revision; "2.5" parses to 2.5, while "2,5" fails to parse under the
                // invariant culture with NumberStyles.Float.
                if(double.TryParse(obj.Rate, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    cropPlantingVariety.Rate = value;
                }

                cropPlantingVariety.RateUnit = obj.RateUnit;
                // Deletion is taken from the revision, not from the JSON, which for deleted rows
                // holds only the ID.
                cropPlantingVariety.Deleted = revision.Deleted;

                Revision rev2 = revision.ToDatabaseRevision(obj.CropPlantingVarietyID, cropPlantingVariety);
                cropPlantingVariety.Save(rev2);

                retval1.Success = true;

            }
            catch (Exception ex)
            {
                // Any failure, including malformed JSON, is reported through the result instead of
                // being thrown; the message holds the full exception text.
                retval1.Success = false;
                retval1.ErrorMessage = "Obj_CropPlantingVariety_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return retval1;


        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult retval1 = new ProcessRevisionResult();

            try
            {
                Obj_CropPlantingVariety_V1 obj = JsonConvert.DeserializeObject<Obj_CropPlantingVariety_V1>(revision.ObjectData);
                // The new object starts with Rate at 0, so an unparsable Rate is written as 0 on
                // this path.
                CropPlantingVariety_FastUpdate cropPlantingVariety = new CropPlantingVariety_FastUpdate();
                cropPlantingVariety.CropPlantingVarietyID = obj.CropPlantingVarietyID;
                cropPlantingVariety.CropPlantingID = obj.CropPlantingID;
                cropPlantingVariety.CropVarietyDescription = obj.CropVarietyDescription;
                cropPlantingVariety.CropVarietyName = obj.CropVarietyName;
                cropPlantingVariety.CropVarietyID = obj.CropVarietyID;
                double value = 0;
                if (double.TryParse(obj.Rate, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    cropPlantingVariety.Rate = value;
                }

                cropPlantingVariety.RateUnit = obj.RateUnit;
                cropPlantingVariety.Deleted = revision.Deleted;

                // The revision row is built from the same table name as the data row, so both
                // refer to cropplantingvarieties.
                Revision_FastUpdate rev2 = revision.ToDatabaseRevisionFast(obj.CropPlantingVarietyID, cropPlantingVariety.TableName);
                // The data row is queued just before its revision row.
                FastUpdates.Add(cropPlantingVariety);
                FastUpdates.Add(rev2);

                retval1.Success = true;

            }
            catch (Exception ex)
            {
                retval1.Success = false;
                retval1.ErrorMessage = $"Obj_CropPlantingVariety_V1_Factory.ProcessRevision Failed: {ex}";
            }

            return retval1;
        }
    }

}
