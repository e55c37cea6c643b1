/*
 * Collects acreage totals per crop category into a list the caller passes in and keeps a reference
 * to. The constructor appends eleven zero-valued categories. AddToAcreTotals then adds area values
 * to a matching category. RemoveZeroValueAcreTotals strips the categories that stayed at zero.
 */
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Reports.CropFertilityPlanReport
{
    public class AcresTotaller
    {
        private readonly List<CropFertilityPlanAcresTotal> _AcreTotals;

        public AcresTotaller(List<CropFertilityPlanAcresTotal> acreTotals)
        {
            _AcreTotals = acreTotals;
            // The categories are appended after any entries already in the list, and their order
            // here is the order they keep in the list.
            AddDefaultAcresSummaryCategories();
        }

        private void AddDefaultAcresSummaryCategories()
        {
            _AcreTotals.Add(new CropFertilityPlanAcresTotal("Cereal", "Cereals", 0.0));
            _AcreTotals.Add(new CropFertilityPlanAcresTotal("BroadLeaf", "Broadleafs", 0.0));
            _AcreTotals.Add(new CropFertilityPlanAcresTotal("Fallow", "Fallows", 0.0));
            _AcreTotals.Add(new CropFertilityPlanAcresTotal("Grain Legume", "Grain Leg.", 0.0));
            _AcreTotals.Add(new CropFertilityPlanAcresTotal("Forage Legume", "Forage Leg.", 0.0));
            _AcreTotals.Add(new CropFertilityPlanAcresTotal("Grass", "Grasses", 0.0));
            _AcreTotals.Add(new CropFertilityPlanAcresTotal("Fruit", "Fruits", 0.0));
            _AcreTotals.Add(new CropFertilityPlanAcresTotal("Nut", "Nuts", 0.0));
            _AcreTotals.Add(new CropFertilityPlanAcresTotal("Vegetable", "Vegetables", 0.0));
            _AcreTotals.Add(new CropFertilityPlanAcresTotal("Viticulture", "Viticultures", 0.0));
            _AcreTotals.Add(new CropFertilityPlanAcresTotal("Other", "Other", 0.0));

        }

        public void AddToAcreTotals(string plantGroup, Area area)
        {
            // Matching is a case-sensitive substring test on PlantGroup, and the first hit wins.
            // For example, "Legume" would land in "Grain Legume", not "Forage Legume".
            CropFertilityPlanAcresTotal? acreTotal = _AcreTotals.FirstOrDefault(t => t.PlantGroup.Contains(plantGroup));

            // A plant group that matches no category is dropped without error, so its acres appear
            // in no total.
            if (acreTotal == null)
            {
                return;
            }

            // Adds the raw Value with no unit conversion, so every area passed in must share one
            // unit.
            acreTotal.TotalAcres = acreTotal.TotalAcres + area.Value; 
        }

        public void RemoveZeroValueAcreTotals()
        {
            // Run this after all additions. It uses an exact equality test, so a category whose
            // sum is exactly zero is also removed.
            _AcreTotals.RemoveAll(t => t.TotalAcres == 0);
        }
    } 
}
