/*
 * A fertilizer product with reload, save and delete, plus price lists either for a farm ID or as a
 * farm's defaults.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models;

public interface IFertilizer : IFertilizerProperties
{
    bool Delete();

    void Delete(bool AddRevision);

    bool Reload();

    Guid RowID();

    bool Save();

    List<IProductPrice> IGetPricesForFarm(Guid FarmID);
    List<IProductPrice> IGetDefaultPrices(IFarm farm);
}
