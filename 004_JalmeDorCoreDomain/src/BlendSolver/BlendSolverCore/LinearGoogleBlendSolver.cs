/*
 * Builds a linear program with the OR-Tools GLOP solver to choose how much of each product goes
 * into a blend. Each product becomes a non-negative variable, or a fixed one when it has a
 * required amount. Each constrained nutrient becomes a row bounding the sum of product nutrient
 * values times amounts. The objective minimises either total price or total amount, and the
 * amounts are read back in product order.
 */
using Google.OrTools.LinearSolver;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CropRecordsPCL.Models;


namespace JalmeDor.Core.Domain.BlendSolver.BlendSolverCore
{
    public class LinearGoogleBlendSolver : ILinearBlendSolver
    {
        /// <summary>
        /// Returns one amount per product, aligned by index with products, or an empty list for a
        /// target equal to a default one. goalProperty only removes that key from the nutrient
        /// rows; the objective uses Price whenever applyGoal is set.
        /// </summary>
        public List<double> GetSolution(BlendSolverTarget target, List<BlendSolverProduct> products, bool applyGoal, string goalProperty = "Price")
        {
            if (target.Equals(new BlendSolverTarget()))
            {
                return new List<double>();
            }

            // "GLOP" selects the continuous linear solver, so amounts come back as real numbers,
            // not integers.
            var solver = Solver.CreateSolver("GLOP");
            var productVariables = CreateVariables(solver, products);
            var nutrientKeys = GetNutrientKeys(products);

            CreateConstraints(solver, products, target, goalProperty, productVariables, nutrientKeys);
            CreateObjective(products, solver, productVariables, applyGoal);

            solver.Solve();

            var solution = new List<double>();
            for (int i = 0; i < productVariables.Count; i++)
            {
                solution.Add(productVariables[i].SolutionValue());
            }

            return solution;
        }

        /// <summary>
        /// A RequiredAmount of zero leaves the amount free in [0, ∞). Any other value pins the
        /// variable to exactly that amount, so 50 fixes it at 50.
        /// </summary>
        private static List<Variable> CreateVariables(Solver solver, List<BlendSolverProduct> products)
        {
            var productVariables = new List<Variable>();
            foreach (var p in products)
            {
                var minValue = 0.0;
                var maxValue = double.PositiveInfinity;
                if (p.RequiredAmount != 0)
                {
                    minValue = maxValue = p.RequiredAmount;

                }

                productVariables.Add(solver.MakeNumVar(minValue, maxValue, p.Name));
            }
            return productVariables;
        }

        /// <summary>
        /// Each row requires that, for one nutrient, the sum over products of nutrient value ×
        /// amount lies within the target bounds. Every key other than goalProperty needs an entry
        /// in both nutrient lookups and in the range-type lookup, or the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        private static void CreateConstraints(Solver solver, List<BlendSolverProduct> products, BlendSolverTarget target, string goalProperty, List<Variable> productVariables, List<string> nutrientKeys)
        {
            var minNutrients = SolverLookupManager.GetNutrientsLookup(target.Minimum);
            var maxNutrients = SolverLookupManager.GetNutrientsLookup(target.Maximum);
            var rangeTypes = SolverLookupManager.GetRangeTypeLookup(target.RangeType);

            foreach (var nutrientKey in nutrientKeys)
            {
                if (nutrientKey == goalProperty) continue;

                var rangeType = rangeTypes[nutrientKey];
                if (TryCreateConstraint(solver, minNutrients[nutrientKey], maxNutrients[nutrientKey], nutrientKey, rangeType, out var constraint))
                {
                    AddNutrientConstraints(products, productVariables, nutrientKey, constraint);
                }
            }
        }

        /// <summary>
        /// A Standard target of 100 gives a row from 99.999999 to 100.000001. Equals uses the
        /// minimum for both ends, and GreaterThanOrEqual has no upper bound. Any builds no row and
        /// returns false. Error or an unlisted value throws NotSupportedException.
        /// </summary>
        private static bool TryCreateConstraint(Solver solver, double targetMinimum, double targetMaximum, string nutrientKey, BlendSolverRangeType rangeType, out Constraint constraint)
        {
            constraint = null;

            switch (rangeType)
            {
                case BlendSolverRangeType.Any:
                    constraint = null;
                    break;
                case BlendSolverRangeType.Standard:
                    constraint = solver.MakeConstraint(targetMinimum - SolverStandard.SolverEpsilon, targetMaximum + SolverStandard.SolverEpsilon, $"{nutrientKey}_Standard");
                    break;
                case BlendSolverRangeType.Equals:
                    constraint = solver.MakeConstraint(targetMinimum - SolverStandard.SolverEpsilon, targetMinimum + SolverStandard.SolverEpsilon, $"{nutrientKey}_Equals");
                    break;
                case BlendSolverRangeType.GreaterThanOrEqual:
                    constraint = solver.MakeConstraint(targetMinimum - SolverStandard.SolverEpsilon, double.PositiveInfinity, $"{nutrientKey}_Min");
                    break;
                case BlendSolverRangeType.Error:
                default:
                    throw new NotSupportedException();
            }

            return constraint != null;
        }

        /// <summary>
        /// A product with 0.46 of the nutrient per unit adds 0.46 × its amount to the row. Products
        /// with zero are skipped, which leaves their coefficient at zero. If every product is zero,
        /// the row reads 0 within the bounds, so any positive minimum makes the program infeasible.
        /// </summary>
        private static void AddNutrientConstraints(List<BlendSolverProduct> products, List<Variable> productVariables, string nutrientKey, Constraint constraint)
        {
            for (int i = 0; i < products.Count; i++)
            {
                var p = products[i];
                // The cast needs a double property; GetNutrientKeys supplies only double property
                // names.
                var value = (double)p.Nutrients.GetType().GetProperty(nutrientKey).GetValue(p.Nutrients);

                if (value != 0)
                {
                    constraint.SetCoefficient(productVariables[i], value);
                }
            }
        }

        /// <summary>
        /// With applyGoal the cost is price × amount summed over products. Without it every product
        /// costs 1, so the solver minimises the total amount.
        /// </summary>
        private static void CreateObjective(List<BlendSolverProduct> products, Solver solver, List<Variable> productVariables, bool applyGoal)
        {
            var objective = solver.Objective();

            for (int i = 0; i < products.Count; i++)
            {
                if (applyGoal)
                {
                    objective.SetCoefficient(productVariables[i], products[i].Nutrients.Price);
                }
                else
                {
                    objective.SetCoefficient(productVariables[i], 1);
                }
            }

            objective.SetMinimization();
        }

        /// <summary>
        /// Collects every double property name of SolverNutrients, once each through the HashSet.
        /// The names depend on the type, not the values, but an empty product list yields no keys
        /// and so no rows.
        /// </summary>
        private static List<string> GetNutrientKeys(List<BlendSolverProduct> products)
        {
            var properties = new HashSet<string>();
            
            foreach (var p in products)
            {
                var typeProperties = typeof(SolverNutrients).GetProperties();
                foreach (var pi in typeProperties)
                {
                    var value = pi.GetValue(p.Nutrients);
                    if (value is double dv)
                    {
                        properties.Add(pi.Name);
                    }
                }
            }

            return properties.ToList();
        }
    }
}
