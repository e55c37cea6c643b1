/*
 * Adds a get-only OwnerName, loading from a System.Data.DataRow, and load, reload and save calls
 * to price list data.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IPriceList : IPriceListProperties
    {
        string OwnerName { get; }

        void Delete();
        void Delete(bool AddRevision);
        bool Load(Guid PriceListIDToLoad);
        bool LoadFromDataRow(System.Data.DataRow dr1);
        bool Reload();
        Guid RowID();
        void Save();
    }
}
