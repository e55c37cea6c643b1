/*
 * Applies address revisions received during sync. Obj_Address_Factory is registered for the
 * received object name "address" and hands each revision to the version-1 factory's queued path.
 * That path deserializes the revision's JSON, builds an Address_FastUpdate and a
 * Revision_FastUpdate, and appends both to the caller's FastUpdates list for a later batch write.
 * The two-argument overload instead saves an Address at once together with its database revision.
 * Both overloads report failure through ProcessRevisionResult instead of throwing.
 */
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB;
[Attribute_SyncObjectName_Received("address")]
[SRDISingleton]
class Obj_Address_Factory : IObj_Factory
{
    Obj_Address_V1_Factory _obj_Address_V1_Factory;
    public Obj_Address_Factory(Obj_Address_V1_Factory obj_Address_V1_Factory)
    {
        _obj_Address_V1_Factory = obj_Address_V1_Factory;
    }

    public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
        // Only the overload that queues FastUpdates is reached through this class.
        return _obj_Address_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
    }
}

[SRDISingleton]
class Obj_Address_V1_Factory
{
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
    {
        ProcessRevisionResult result = new ProcessRevisionResult();

        try
        {
            Obj_Address_V1 obj = JsonConvert.DeserializeObject<Obj_Address_V1>(revision.ObjectData);
            Address address = new Address(revision.DBInfo, obj.AddressID)
            {
                AddressID = obj.AddressID,
                Country = obj.Country,
                State = obj.State,
                City = obj.City,
                Street = obj.Street,
                PostalCode = obj.PostalCode,
                Attn = obj.Attn,
                Deleted = revision.Deleted
            };
            Revision dbrevision = revision.ToDatabaseRevision(obj.AddressID, address);
            address.Save(dbrevision);
            result.Success = true;
        }
        catch (Exception ex)
        {
            result.Success = false;
            // The message embeds the full exception text, including its stack trace.
            result.ErrorMessage = $"Obj_Address_V1_Factory.ProcessRevision Failed: {ex}";
        }
        return result;
    }

    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
        ProcessRevisionResult result = new ProcessRevisionResult();

        try
        {
            Obj_Address_V1 obj = JsonConvert.DeserializeObject<Obj_Address_V1>(revision.ObjectData);
            Address_FastUpdate address = new Address_FastUpdate()
            {
                AddressID = obj.AddressID,
                Country = obj.Country,
                State = obj.State,
                City = obj.City,
                Street = obj.Street,
                PostalCode = obj.PostalCode,
                Attn = obj.Attn,
                Deleted = revision.Deleted
            };
            Revision_FastUpdate dbrevision = revision.ToDatabaseRevisionFast(obj.AddressID, address.TableName);
            // The row and its revision entry are appended as a pair; nothing is written to the
            // database here.
            FastUpdates.Add(address);
            FastUpdates.Add(dbrevision);
            result.Success = true;
        }
        catch (Exception ex)
        {
            result.Success = false;
            result.ErrorMessage = $"Obj_Address_V1_Factory.ProcessRevision Failed: {ex}";
        }
        return result;
    }
}
