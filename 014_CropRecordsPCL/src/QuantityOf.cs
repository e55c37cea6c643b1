/*
 * Tags a unit with what its amount measures, ordinary product or actual nitrogen, and turns
 * actual-N amounts into pounds of product using the N percentage of a blend or a fertilizer.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Nutrients;

namespace CropRecordsPCL;

public abstract class QuantityOf
{
   protected QuantityOf()
   {
       
   }
}

public class QuantityOfActualN : QuantityOfProduct
{
    public static Quantity ConvertToLbs(Quantity quantity, IBlend blend)
    {
       if (!((quantity.QuantityUnit.QuantityOf is QuantityOfActualN))) return quantity;
       
       var npkTotalPercent = blend.NPKS_Total_PercentDouble(new Lbs()).GetNutrientQuantity(new Nutrient_N()).Quantity.Value;
       if (npkTotalPercent == 0 ) return quantity;
       
       // Product lbs = N lbs × 100 / N%, so 46 lbs actual N at 46% N gives 100 lbs; a zero N% or a
       // unit not tagged actual N returns the input as is.
       return new Weight(new Lbs(), ( quantity.Value * 100d ) / npkTotalPercent);
    }
    
    public static Quantity ConvertToLbs(Quantity quantity, IFertilizer fertilizer)
    {
        if (!(quantity.QuantityUnit.QuantityOf is QuantityOfActualN)) return quantity;
        var npkTotalPercent = fertilizer.ToNpks();
        if (npkTotalPercent.N == 0) return quantity;
        return new Weight(new Lbs(), ( quantity.Value * 100d ) / npkTotalPercent.N);
    }
}

public class QuantityOfProduct : QuantityOf
{
}
