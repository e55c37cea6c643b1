/*
 * Blend fertilizer row whose parameterless Delete, Reload and Save return bool. Prices come back
 * either as defaults for a farm object or by farm ID.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    public interface IBlendFertilizer : IBlendFertilizerProperties
    {
        bool Delete();
        void Delete(bool AddRevision);
        bool Reload();
        System.Guid RowID();
        bool Save();
        List<IProductPrice> IGetDefaultPrices(IFarm farm);
        List<IProductPrice> IGetPricesForFarm(System.Guid FarmID);
    }
}
