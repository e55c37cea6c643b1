/*
 * Turns a stored address revision into a version-1 address sync object. GetSyncObject loads the
 * address named by the revision's row ID, and ToSyncObject copies its fields into an
 * Obj_Address_V1.
 */
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB;
[Attribute_SyncObjectName_Revision("addresses")]
public class Address_Sync : IObj_Sync
{
    public Address_Sync()
    {
        ObjectName = "address";
        ObjectNamePlural = "addresses";
        LatestVersion = 1;
    }

    protected override object GetSyncObject(Revision revision)
    {
        Address address = new Address(revision.DBInfo, revision.RowID);
        address.AddressID = revision.RowID;
        return ToSyncObject(address, revision);
    }

    public object ToSyncObject(Address address, Revision revision) //not in interface
    {
        object syncobject = null;
            
        try
        {
            Obj_Address_V1 obj = new Obj_Address_V1();
            obj.AddressID = address.AddressID;
            // When the address or its revision is deleted, only the ID is filled in, so the object
            // just identifies the removed row.
            if ((address.Deleted == false) && (revision.Deleted == false))
            {
                obj.Country = address.Country;
                obj.State = address.State;
                obj.City = address.City;
                obj.Street = address.Street;
                obj.PostalCode = address.PostalCode;
                obj.Attn = address.Attn;
            }
            syncobject = obj;
        }
        catch { }
        return syncobject;
    }
}
