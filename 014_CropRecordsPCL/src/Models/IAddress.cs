/*
 * Adds load, reload, save, delete and row ID operations to the address data from
 * IAddressProperties.
 */
using CropRecordsPCL.Models.Address;
using System;

namespace CropRecordsPCL.Models
{
    public interface IAddress :  IAddressProperties
    {
        void Delete();
        void Delete(bool AddRevision);
        bool Load(Guid AddressIDToLoad);
        bool Reload();
        Guid RowID();
        void Save();
    }
}
