/*
 * Adds load, reload, DataRow loading, save and delete operations to a price list discount's
 * settable data.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IPriceListDiscount : IPriceListDiscountProperties
    {
        void Delete();
        void Delete(bool AddRevision);
        bool Load(Guid PriceListDiscountIDToLoad);
        bool LoadFromDataRow(System.Data.DataRow dr1);
        bool Reload();
        Guid RowID();
        void Save();
    }
}
