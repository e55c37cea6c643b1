/*
 * Builds solver product records from either a single fertilizer or a blend, checks which nutrients
 * a target requires but the selected products cannot supply, and turns each product's amount into
 * a percentage of the total. GetTargetAndProductStates sums the products' nutrients and passes the
 * sum to the private reflection-based comparison. All methods are static and share no state.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Fertilizer.BlendFertilizer;
using CropRecordsPCL.Nutrients;
using JalmeDor.Core.Domain.BlendSolver;
using System;
using System.Collections.Generic;
using System.ComponentModel;


namespace JalmeDor.Core.Domain.BlendCalculatorViewModelSupport
{
    public static class BlendCalculatorSolverProductManager
    {
        /// <summary>
        /// A fertilizer takes precedence over a blend when both are given, and with neither a
        /// default-constructed product is returned; if the fertilizer has no current price, amount
        /// stays 0.0 and unit stays "$/lb".
        /// </summary>
        public static BlendSolverProduct GetBlendSolverProduct(IFarm farm, IFertilizer fertilizer, IBlend blend)
        {
            DateTime now = DateTime.UtcNow;
            String name = String.Empty;
            double amount = 0.0;
            String unit = "$/lb";
            double poundsPerGallon = 0.0;
            SolverNutrients npks = new SolverNutrients();
            NutrientQuantitySet NPKS_Sum = new NutrientQuantitySet(new UnknownWeightUnit());

            if (fertilizer != null)
            {
                name = fertilizer.ColDescLine1;
                // The price is looked up for this farm at the current UTC time.
                IProductPrice price = IFertilizer_Manager.GetBestCurrentPriceForFarmAndDate(fertilizer, farm, now);
                if (price != null)
                {
                    // Once a price exists, the unit comes from the price record rather than the
                    // "$/lb" default.
                    amount = IFertilizer_Manager.ProductPricePerLb(fertilizer, price);
                    unit = price.PriceUnit;
                }
                poundsPerGallon = fertilizer.LbsPerImperialGallon();
                npks = new SolverNutrients(fertilizer.ToNpks());
                return new BlendSolverProduct(name, amount, unit, poundsPerGallon, npks);
            }
            else if (blend != null)
            {
                name = blend.ColDescLine1;
                amount = IBlend_Manager.Price_Total(blend, farm);
                unit = IBlend_Manager.Price_Unit(blend, farm);
                poundsPerGallon = IBlend_Manager.LbsPerImperialGallon(blend);
                foreach (IBlendFertilizer b in blend.IBlendFertilizers())
                {
                    // Rows with an empty ID or an empty name are skipped; a null FertilizerName is
                    // not equal to "", so such a row still passes this check.
                    if (b.BlendFertilizerID != Guid.Empty && b.FertilizerName != "")
                    {
                        // Adds each valid component row's price share to the slot total read
                        // above; the blend's density read above already counts these rows.
                        amount += IBlendFertilizer_Manager.GetPriceForBlendFertilizer(b, farm);
                    }
                }
                // DefaultUnits is parsed, and any unit that is not a WeightUnit makes the 'as'
                // cast yield null, so the code falls back to UnknownWeightUnit.
                WeightUnit weightUnit = QuantityUnitFactory.FromString(blend.DefaultUnits) as WeightUnit;
                if (weightUnit == null)
                {
                    weightUnit = new UnknownWeightUnit();
                }
                NPKS_Sum = IBlend_NPKS_Manager.NPKS_Total_PercentDouble(blend, weightUnit, null);
                return new BlendSolverProduct(name, amount, unit, poundsPerGallon, NPKS_Sum);
            }
            else
            {
                return new BlendSolverProduct();
            }
        }

        /// <summary>
        /// Null entries in the list are skipped while the nutrients are summed with the
        /// SolverNutrients + operator; both out values come from the comparison of that sum against
        /// the target.
        /// </summary>
        public static void GetTargetAndProductStates(BlendSolverTarget target, List<BlendSolverProduct> solverProducts, out bool targetHasValues, out string missingProductNutrients)
        {
            SolverNutrients selectedProductSum = new SolverNutrients();
            foreach (BlendSolverProduct p in solverProducts)
            {
                if (p != null)
                {
                    selectedProductSum += p.Nutrients;
                }
            }
            GetMissingProductNutrients(target, selectedProductSum, out targetHasValues, out missingProductNutrients);

        }

        /// <summary>
        /// Uses reflection over every public property of SolverNutrients except Price, reading each
        /// one from both the product sum and target.Minimum; a value that is not a double counts as
        /// absent. For example, a target with N minimum 20 and S minimum 5 against a sum of N 46
        /// and S 0 gives targetHasValues true and "S".
        /// </summary>
        static void GetMissingProductNutrients(BlendSolverTarget targetNutrients, SolverNutrients productNutrientsSum,
            out bool targetHasValues, out string missingProductNutrients)
        {
            targetHasValues = false;
            missingProductNutrients = String.Empty;
            var targetProps = typeof(SolverNutrients).GetProperties();
            foreach (var prop in targetProps)
            {
                if (prop.Name == "Price")
                {
                    continue;
                }
                bool hasProductValue = false;
                Object o;
                double d;
                o = prop.GetValue(productNutrientsSum);
                if (o is double)
                {
                    d = (double)o;
                    // Any nonzero product value counts, including a negative one, while a target
                    // value counts only when it is above zero.
                    if (d != 0.0)
                    {
                        hasProductValue = true;
                    }
                }
                Boolean targetNutrientValueExists = false;
                o = prop.GetValue(targetNutrients.Minimum);
                if (o is double)
                {
                    d = (double)o;
                    if (d > 0.0)
                    {
                        targetNutrientValueExists = true;
                        targetHasValues = true;
                    }
                }
                if (targetNutrientValueExists && !hasProductValue)
                {
                    // A separator goes before every name except the first, giving a list such as
                    // "S, Zn".
                    if (!String.IsNullOrWhiteSpace(missingProductNutrients))
                    {
                        missingProductNutrients += ", ";
                    }
                    missingProductNutrients += prop.Name;
                }
            }
        }


        /// <summary>
        /// Returns one string per input product, in the same order; a null product counts as amount
        /// zero. For example, amounts 3 and 1 give "75.00" and "25.00".
        /// </summary>
        public static BindingList<string> GetBlendProductPercentages(BindingList<BlendSolverProduct> products)
        {
            BindingList<string> result = new BindingList<string>();
            double[] amounts = new double[products.Count];
            double amountsSum = 0.0;
            for (int i = 0; i < amounts.Length; i++)
            {
                amounts[i] = products[i] == null ? 0.0 : products[i].Amount;
                amountsSum += amounts[i];
            }
            // If the total is zero or negative, every entry becomes "0.00", so no division by zero
            // takes place.
            if (amountsSum > 0)
            {
                for (int i = 0; i < products.Count; i++)
                {
                    result.Add((amounts[i] / amountsSum * 100.0).ToString("0.00"));
                }
            }
            else
            {
                for (int i = 0; i < products.Count; i++)
                {
                    result.Add("0.00");
                }
            }
            return result;
        }
    }
}
