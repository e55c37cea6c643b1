/*
 * Turns a stored company-address row into the version 1 sync object for a revision. GetSyncObject
 * loads the row by the revision's RowID and forces that ID onto it, then ToSyncObject copies the
 * fields across. When either the row or the revision is marked deleted, only the ID is filled in.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("companyaddresses")]
    public class CompanyAddress_Sync : IObj_Sync
    {
        public CompanyAddress_Sync()
        {
            ObjectName = "companyaddress";
            ObjectNamePlural = "companyaddresses";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            var obj = new CompanyAddress(revision.DBInfo, revision.RowID);
            obj.CompanyAddressID = revision.RowID;
            return ToSyncObject(obj, revision);
        }

        public object ToSyncObject(CompanyAddress companyaddress, Revision revision)
        {
            object retObj = null;//needs to be null here for deleted objects

            try
            {
                var syncObj = new Obj_CompanyAddress_V1();
                syncObj.CompanyAddressID = companyaddress.CompanyAddressID;

                // A missing row loads with Deleted false, so for a removed row it is the
                // revision's flag that drops the data fields.
                if (!companyaddress.Deleted && !revision.Deleted)
                {
                    syncObj.DefaultAddress = companyaddress.DefaultAddress;
                    syncObj.AddressID = companyaddress.AddressID;
                    syncObj.CompanyID = companyaddress.CompanyID;
                    syncObj.Description = companyaddress.Description;
                }

                retObj = syncObj;
            }
            catch (Exception)
            {
            }
            // If building the object throws, the empty catch swallows the error and null is
            // returned instead of a partial object.
            return retObj;
        }
    }
}
