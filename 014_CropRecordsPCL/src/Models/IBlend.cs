/*
 * Blend of six fertilizer slots that exposes each slot as an object alongside the IDs and
 * percentages in IBlendProperties. It also gives a slot count and a price for a crop year.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    public interface IBlend : IBlendProperties
    {
        IFertilizer IFertilizer1 { get; }
        IFertilizer IFertilizer2 { get; }
        IFertilizer IFertilizer3 { get; }
        IFertilizer IFertilizer4 { get; }
        IFertilizer IFertilizer5 { get; }
        IFertilizer IFertilizer6 { get; }
        int IFertilizerCount();
        List<IBlendFertilizer> IBlendFertilizers();
        PricePerQuantity IPricePerUnit(int cropYear);
    }
}
