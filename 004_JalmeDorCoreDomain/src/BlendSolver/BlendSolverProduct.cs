/*
 * A fertilizer product used as solver input and output. It carries its nutrient fractions, its
 * price, its units and the Amount the solver chose. Each constructor chains to the (name, price)
 * constructor. That constructor builds a unique SolverKey and sets the price on the default
 * Nutrients. Solutions match products by SolverKey, so a key must survive DTO round trips. The
 * percent-based constructors divide by 100 to store fractions.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Nutrients;
using JalmeDor.Core.Domain.BlendSolver.DataTransfer;
using System.Text.RegularExpressions;

namespace JalmeDor.Core.Domain.BlendSolver;

public class BlendSolverProduct
{
    public BlendSolverProduct()
    {
    }

    /// <summary>
    /// SolverKey is taken from the DTO rather than generated. This keeps solution entries linked to
    /// the same products after a round trip.
    /// </summary>
    public BlendSolverProduct(BlendSolverProductDto product)
    {
        Name = product.Name;
        SolverKey = product.SolverKey;
        Amount = product.Amount;
        LbsPerImperialGallon = product.LbsPerImperialGallon;
        PriceUnit = product.PriceUnit;
        RequiredAmount = product.RequiredAmount;
        Nutrients = new SolverNutrients(product.Nutrients);
    }

    public BlendSolverProduct(IFertilizerProperties fertilizer, double price, string priceUnit) : this(fertilizer.FertilizerName, price)
    {
        PriceUnit = priceUnit;
        LbsPerImperialGallon = fertilizer.LbsPerImperialGallon();
        // This replaces the Nutrients object, so the price set in the chained constructor is lost.
        // That is why the price is assigned again on the next line.
        Nutrients = LoadFromNpks(fertilizer.ToNpks());
        Nutrients.Price = price;
    }

    public BlendSolverProduct(string name, double price)
    {
        Name = name;

        // Any character that is not a letter, digit or underscore becomes an underscore. For
        // example, the name "Urea 46" gives "Key_Urea_46_" followed by the GUID, with its hyphens
        // also turned into underscores.
        var regex = new Regex("[^a-zA-Z0-9_]");

        // The GUID makes each key unique, even when two products share a name.
        SolverKey = "Key_" + name + "_" + Guid.NewGuid().ToString();
        SolverKey = regex.Replace(SolverKey, "_");

        Nutrients.Price = price;
    }

    public BlendSolverProduct(string name, double price, string solverKey) : this(name, price)
    {
        // SolverKey is get-only, so constructors are the only place it can be set. This one
        // replaces the generated key with the caller's key.
        SolverKey = solverKey;
    }

    public BlendSolverProduct(string name, double price, string priceUnit, double lbsPerImperialGallon, NPKS_Percent npksPercent) : this(name, price)
    {
        Nutrients = LoadFromNpks(npksPercent);

        // In cases where .Nutrients are presented idealy, price is implicit to the nutrients: e.g. 1 lb of NO3 from Ca(NO3)2 cost $X dollars.
        // All of the N, along with it's associated price, comes from one source.
        // In this case, we want to set price, as it may not be calculated in Nutrients and should remain associated with TOTAL products amount.
        Nutrients.Price = price;

        PriceUnit = priceUnit;
        LbsPerImperialGallon = lbsPerImperialGallon;
    }

    public BlendSolverProduct(string name, double price, string priceUnit, double lbsPerImperialGallon, SolverNutrients npksPercent) : this(name, price)
    {
        // Percent values become fractions, so 46 becomes 0.46. The input's Price is not read; the
        // price stays the one set by the chained constructor.
        Nutrients.N = npksPercent.N / 100;
        Nutrients.P = npksPercent.P / 100;
        Nutrients.K = npksPercent.K / 100;
        Nutrients.S = npksPercent.S / 100;
        Nutrients.Ca = npksPercent.Ca / 100;
        Nutrients.Mg = npksPercent.Mg / 100;
        Nutrients.Zn = npksPercent.Zn / 100;
        Nutrients.Cu = npksPercent.Cu / 100;
        Nutrients.B = npksPercent.B / 100;
        Nutrients.Mn = npksPercent.Mn / 100;
        Nutrients.Fe = npksPercent.Fe / 100;

        PriceUnit = priceUnit;
        LbsPerImperialGallon = lbsPerImperialGallon;
    }

    public BlendSolverProduct(string name, double price, string priceUnit, double lbsPerImperialGallon, NutrientQuantitySet nutrientQuantitySet) : this(name, price)
    {
        // Each nutrient's quantity is read as a percent and stored as a fraction.
        Nutrients.N = nutrientQuantitySet.GetNutrientQuantity(new Nutrient_N()).Quantity.Value / 100;
        Nutrients.P = nutrientQuantitySet.GetNutrientQuantity(new Nutrient_P()).Quantity.Value / 100;
        Nutrients.K = nutrientQuantitySet.GetNutrientQuantity(new Nutrient_K()).Quantity.Value / 100;
        Nutrients.S = nutrientQuantitySet.GetNutrientQuantity(new Nutrient_S()).Quantity.Value / 100;
        Nutrients.Ca = nutrientQuantitySet.GetNutrientQuantity(new Nutrient_Ca()).Quantity.Value / 100;
        Nutrients.Mg = nutrientQuantitySet.GetNutrientQuantity(new Nutrient_Mg()).Quantity.Value / 100;
        Nutrients.Zn = nutrientQuantitySet.GetNutrientQuantity(new Nutrient_Zn()).Quantity.Value / 100;
        Nutrients.Cu = nutrientQuantitySet.GetNutrientQuantity(new Nutrient_Cu()).Quantity.Value / 100;
        Nutrients.B = nutrientQuantitySet.GetNutrientQuantity(new Nutrient_B()).Quantity.Value / 100;
        Nutrients.Mn = nutrientQuantitySet.GetNutrientQuantity(new Nutrient_Mn()).Quantity.Value / 100;
        Nutrients.Fe = nutrientQuantitySet.GetNutrientQuantity(new Nutrient_Fe()).Quantity.Value / 100;

        PriceUnit = priceUnit;
        LbsPerImperialGallon = lbsPerImperialGallon;
    }

    public BlendSolverProduct(string name, SolverNutrients solverNutrients) : this(name, solverNutrients.Price)
    {
        // Keeps the caller's SolverNutrients object itself, so later changes made through either
        // reference are seen by both.
        Nutrients = solverNutrients;
    }

    public string Name { get; set; }
    public string SolverKey { get; }
    public double Amount { get; set; }
    public double LbsPerImperialGallon { get; set; }
    public string PriceUnit { get; set; }
    public double RequiredAmount { get; set; }
    public IFertilizer Fertilizer { get; set; }
    public IBlend Blend { get; set; }


    public SolverNutrients Nutrients { get; set; } = new SolverNutrients();

    /// <summary>
    /// N, P, K and S are cast to double before dividing so the division is done in floating point.
    /// </summary>
    private static SolverNutrients LoadFromNpks(NPKS_Percent npks)
    {
        return new SolverNutrients
        {
            N = (double)npks.N / 100,
            P = (double)npks.P / 100,
            K = (double)npks.K / 100,
            S = (double)npks.S / 100,
            Ca = npks.Ca / 100,
            Mg = npks.Mg / 100,
            Zn = npks.Zn / 100,
            Cu = npks.Cu / 100,
            B = npks.B / 100,
            Mn = npks.Mn / 100,
            Fe = npks.Fe / 100,
        };
    }

    /// <summary>
    /// Lists the public properties as Name=Value pairs separated by ", ". Properties of type double
    /// are left out when their value is 0.
    /// </summary>
    public override string ToString()
    {
        string res = string.Empty;

        foreach (var prop in this.GetType().GetProperties())
        {
            bool isIncluded = true;

            if (prop.GetValue(this, null) is double)
            {
                double val = (double)prop.GetValue(this, null);
                if (val == 0)
                {
                    isIncluded = false;
                }
            }

            if (isIncluded)
            {
                if (!string.IsNullOrWhiteSpace(res))
                {
                    res += ", ";
                }

                res += string.Format("{0}={1}", prop.Name, prop.GetValue(this, null));
            }
        }

        return res;
    }
}
