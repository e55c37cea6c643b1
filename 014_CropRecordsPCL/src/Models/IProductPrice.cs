/*
 * Adds the linked fertilizer and blend fertilizer objects, DataRow loading, a price recalculation
 * call, and load, save and delete operations to product price data.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IProductPrice : IProductPriceProperties
    {
        IFertilizer IFertilizer { get; set; }
        IBlendFertilizer IBlendFertilizer { get; set; }

        void Delete();
        void Delete(bool AddRevision);
        bool Load(Guid ProductPriceIDToLoad);
        bool LoadFromDataRow(System.Data.DataRow dr1);
        void Recalculateprice();
        bool Reload();
        Guid RowID();
        void Save();
    }
}
