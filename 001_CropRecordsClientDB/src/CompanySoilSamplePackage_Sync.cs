/*
 * Converts soil sample packages between local rows and the sync object
 * Obj_CompanySoilSamplePackage_V1. Outbound, CompanySoilSamplePackage_Sync loads the row named by
 * a revision and copies its fields into a V1 object, sending only the ID when either the row or
 * the revision is deleted. Inbound, Obj_CompanySoilSamplePackage_Factory passes each received
 * revision to the V1 factory, which parses the JSON in ObjectData. The V1 factory then either
 * saves the row at once or queues a fast-update row and its revision on the caller's list.
 * Failures come back as a null sync object or as a ProcessRevisionResult with Success false.
 */
using System;
using System.Collections.Generic;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("companysoilsamplepackages")]
    public class CompanySoilSamplePackage_Sync : IObj_Sync
    {
        public CompanySoilSamplePackage_Sync() : base()
        {
            this.ObjectName = "companysoilsamplepackage";
            this.ObjectNamePlural = "companysoilsamplepackages";
            // Version 1 matches the only wire format built here, Obj_CompanySoilSamplePackage_V1.
            this.LatestVersion = 1;
        }

        protected override Object GetSyncObject(Revision revision)
        {
            // The constructor loads the row; if none exists, the object is blank apart from its
            // ID.
            var oCompanySoilSamplePackage = new CompanySoilSamplePackage(revision.DBInfo, revision.RowID);
            // Keeps the ID equal to revision.RowID whether or not the load found a row.
            oCompanySoilSamplePackage.CompanySoilSamplePackageID = revision.RowID;
            return ToSyncObject(oCompanySoilSamplePackage, revision);
        }

        /// <summary>
        /// Returns null if building the object throws, because the empty catch discards the
        /// exception and oObject is still null.
        /// </summary>
        public object ToSyncObject(CompanySoilSamplePackage companysoilsamplepackage, Revision revision)
        {
            object oObject = null;
            try
            {
                var pObject = new CropRecordsPCL.Sync.Obj_CompanySoilSamplePackage_V1();
                
                pObject.CompanySoilSamplePackageID = companysoilsamplepackage.CompanySoilSamplePackageID;
                // When either flag is set, only the ID is copied and the other fields keep the V1
                // object's defaults. SortOrder travels as text; for example, 1234 becomes "1234".
                if (companysoilsamplepackage.Deleted == false && revision.Deleted == false)
                {
                    pObject.SortOrder = companysoilsamplepackage.SortOrder.ToString();
                    pObject.CompanyID = companysoilsamplepackage.CompanyID;
                    pObject.SoilSamplePackageName = companysoilsamplepackage.SoilSamplePackageName;
                }

                oObject = pObject;
            }
            catch { }
            return oObject;
        }

    }

    [Attribute_SyncObjectName_Received("companysoilsamplepackage")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_CompanySoilSamplePackage_Factory : CropRecordsClientDB.IObj_Factory
    {
        Obj_CompanySoilSamplePackage_V1_Factory _obj_CompanySoilSamplePackage_V1_Factory;

        /// <summary>
        /// The V1 factory is received through the constructor and kept for every call.
        /// </summary>
        public Obj_CompanySoilSamplePackage_Factory(Obj_CompanySoilSamplePackage_V1_Factory obj_CompanySoilSamplePackage_V1_Factory)
        {
            this._obj_CompanySoilSamplePackage_V1_Factory = obj_CompanySoilSamplePackage_V1_Factory;
        }


        /// <summary>
        /// Forwards to the V1 factory's fast overload, so revisions handled here are queued rather
        /// than saved directly.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            return _obj_CompanySoilSamplePackage_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }

    }

    [CropRecordsPCL.SRDISingleton]
    class Obj_CompanySoilSamplePackage_V1_Factory
    {
        /// <summary>
        /// Applies one revision at once: it loads any existing row, overwrites its fields with the
        /// received values and saves through Save(Revision), so no new local revision is made.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult pRevResult = new ProcessRevisionResult();
            try
            {

                var pObject = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_CompanySoilSamplePackage_V1>(revision.ObjectData);

                CompanySoilSamplePackage companysoilsamplepackage = new CompanySoilSamplePackage(revision.DBInfo, pObject.CompanySoilSamplePackageID);

                companysoilsamplepackage.CompanySoilSamplePackageID = pObject.CompanySoilSamplePackageID;

                long natLongOut = 0;
                // If the text doesn't parse, for example null or "abc", TryParse sets natLongOut
                // to 0 and the row gets SortOrder 0.
                Int64.TryParse(pObject.SortOrder, out natLongOut);
                companysoilsamplepackage.SortOrder = natLongOut;

                companysoilsamplepackage.CompanyID = pObject.CompanyID;
                companysoilsamplepackage.SoilSamplePackageName = pObject.SoilSamplePackageName;

                // Deletion comes from the revision, not from the JSON. A deleted revision is
                // stored as deleted = 1 through the normal update or insert path, not through
                // Delete.
                companysoilsamplepackage.Deleted = revision.Deleted;

                Revision oRevToSave = revision.ToDatabaseRevision(pObject.CompanySoilSamplePackageID, companysoilsamplepackage);

                companysoilsamplepackage.Save(oRevToSave);

                pRevResult.Success = true;
            }
            catch (Exception ex)
            {
                // Any failure, such as malformed JSON or a null deserialized object, becomes
                // Success false with the full exception text.
                pRevResult.Success = false;
                pRevResult.ErrorMessage = "Obj_CompanySoilSamplePackage_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return pRevResult;
        }
  

        /// <summary>
        /// Writes nothing to the database. It builds a row carrier and a revision carrier and
        /// appends both to FastUpdates, row first. If an exception is thrown before the adds,
        /// nothing is appended.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult pRevResult = new ProcessRevisionResult();
            try
            {

                var pObject = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_CompanySoilSamplePackage_V1>(revision.ObjectData);

                CompanySoilSamplePackage_FastUpdate companysoilsamplepackage = new CompanySoilSamplePackage_FastUpdate();

                companysoilsamplepackage.CompanySoilSamplePackageID = pObject.CompanySoilSamplePackageID;

                long natLongOut = 0;
                Int64.TryParse(pObject.SortOrder, out natLongOut);
                companysoilsamplepackage.SortOrder = natLongOut;

                companysoilsamplepackage.CompanyID = pObject.CompanyID;
                companysoilsamplepackage.SoilSamplePackageName = pObject.SoilSamplePackageName;

                companysoilsamplepackage.Deleted = revision.Deleted;

                // The revision carrier takes only the row ID and table name, not the row's data.
                Revision_FastUpdate oRevToSave = revision.ToDatabaseRevisionFast(pObject.CompanySoilSamplePackageID, companysoilsamplepackage.TableName);

                FastUpdates.Add(companysoilsamplepackage);
                FastUpdates.Add(oRevToSave);

                pRevResult.Success = true;
            }
            catch (Exception ex)
            {
                pRevResult.Success = false;
                pRevResult.ErrorMessage = "Obj_CompanySoilSamplePackage_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return pRevResult;
        }
    }
}
