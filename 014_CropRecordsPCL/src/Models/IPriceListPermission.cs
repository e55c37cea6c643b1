/*
 * Adds load, save and delete calls and a RowID to a price list permission's data.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IPriceListPermission : IPriceListPermissionProperties
    {
        void Delete();
        void Delete(bool AddRevision);
        bool Load(Guid PriceListPermissionIDToLoad);
        Guid RowID();
        void Save();
    }
}
