/*
 * Holds the values for a batch edit of crop plantings: one chosen variety, row spacing and its
 * unit, seeding and harvest dates, and the list of varieties to choose from. All of these are set
 * once through the constructor or init accessors.
 */
using DalbeZo.Views.CropsWPF.CropVarietyDropdown;

namespace DalbeZo.Views.CropsWPF.FarmCropPlantings
{
    public class CropPlantingBatchEditObj
    {
        /// <summary>
        /// The list is stored by reference, so the caller and this object share the same List
        /// instance. A null value for spacing or a date means that no value was given.
        /// </summary>
        public CropPlantingBatchEditObj(
            CropVarietyDropdownItem cropVariety,
            double? rowSpacing,
            string rowSpacingUnit,
            DateTime? seedingDate,
            DateTime? harvestDate,
            List<CropVarietyDropdownItem> cropVarieties
        )
        {
            CropVariety = cropVariety;
            RowSpacing = rowSpacing;
            RowSpacingUnit = rowSpacingUnit;
            SeedingDate = seedingDate;
            HarvestDate = harvestDate;
            CropVarieties = cropVarieties;
        }

        public CropVarietyDropdownItem CropVariety { get; init; }
        public double? RowSpacing { get; init; }
        public string RowSpacingUnit { get; init; }
        public DateTime? SeedingDate { get; init; }
        public DateTime? HarvestDate { get; init; }
        public List<CropVarietyDropdownItem > CropVarieties { get; init; }
    }
}
