/*
 * Applies company-address revisions received through sync. Obj_CompanyAddress_Factory is
 * registered under the name companyaddress and forwards to the fast overload of the V1 factory.
 * The fast overload deserializes the JSON into Obj_CompanyAddress_V1, copies it into a
 * CompanyAddress_FastUpdate, and appends the row and its fast revision to the caller's list
 * without touching the database. The other overload builds a full CompanyAddress and saves it at
 * once.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("companyaddress")]
    [SRDISingleton]
    class Obj_CompanyAddress_Factory: IObj_Factory
    {
        Obj_CompanyAddress_V1_Factory xd;
        public Obj_CompanyAddress_Factory(Obj_CompanyAddress_V1_Factory obj_CompanyAddress_V1_Factory)
        {
            xd = obj_CompanyAddress_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, 
            ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return xd.ProcessRevision(revision, clientDeviceUser,ref FastUpdates);
        }
    }

    [SRDISingleton]
    class Obj_CompanyAddress_V1_Factory
    {
        /// <summary>
        /// The row is loaded first, or left empty with its ID kept if missing, then every field is
        /// overwritten, so Save updates or inserts as needed; Save(rev) adds no further revision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var retObj = new ProcessRevisionResult();
            try
            {
                var jsonObj = JsonConvert.DeserializeObject<Obj_CompanyAddress_V1>(revision.ObjectData);
                var obj = new CompanyAddress(revision.DBInfo, jsonObj.CompanyAddressID);
                obj.CompanyAddressID = jsonObj.CompanyAddressID;
                obj.DefaultAddress = jsonObj.DefaultAddress;
                obj.AddressID = jsonObj.AddressID;
                obj.CompanyID = jsonObj.CompanyID;
                obj.Description = jsonObj.Description;
                // The deleted flag comes from the revision, not from the JSON body.
                obj.Deleted = revision.Deleted;

                Revision rev = revision.ToDatabaseRevision(jsonObj.CompanyAddressID, obj);

                obj.Save(rev);
                retObj.Success = true;
            }
            catch (Exception ex)
            {
                // Any exception, including JSON that does not deserialize into an object, is
                // reported in the result rather than thrown.
                retObj.Success = false;
                retObj.ErrorMessage = "Obj_CompanyAddress_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return retObj;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, 
            ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var retObj = new ProcessRevisionResult();
            try
            {
                var jsonObj = JsonConvert.DeserializeObject<Obj_CompanyAddress_V1>(revision.ObjectData);
                var obj = new CompanyAddress_FastUpdate();
                obj.CompanyAddressID = jsonObj.CompanyAddressID;
                obj.DefaultAddress = jsonObj.DefaultAddress;
                obj.AddressID = jsonObj.AddressID;
                obj.CompanyID = jsonObj.CompanyID;
                obj.Description = jsonObj.Description;
                obj.Deleted = revision.Deleted;

                Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(jsonObj.CompanyAddressID, obj.TableName);

                // The row goes in ahead of its revision; because both Adds come last, a failure
                // earlier leaves the list unchanged, and this method writes nothing itself.
                FastUpdates.Add(obj);
                FastUpdates.Add(rev);
                retObj.Success = true;
            }
            catch (Exception ex)
            {
                retObj.Success = false;
                retObj.ErrorMessage = "Obj_CompanyAddress_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return retObj;
        }
    }
}
