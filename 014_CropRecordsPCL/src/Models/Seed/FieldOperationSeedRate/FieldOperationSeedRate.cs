/*
 * Provides a plain data object for a field operation seed rate and copies values between any two
 * IFieldOperationSeedRateProperties implementations. ToDto snapshots every property, including
 * FieldOperationSeedRateID, into a new DTO. FromDto writes the remaining properties onto an
 * existing target and copies FieldOperationSeedRateID only when includeId is true. By default,
 * applying incoming values therefore leaves the target's own key in place.
 */
namespace CropRecordsPCL.Models.Seed.FieldOperationSeedRate
{
    // DTO class
    public class FieldOperationSeedRateDto : IFieldOperationSeedRateProperties
    {
        public Guid CropPlantingVarietyID { get; set; }
        public Guid CropVarietyID { get; set; }
        public Guid FieldOperationID { get; set; }
        public Guid FieldOperationSeedRateID { get; set; }
        public Guid FieldWorkOrderSeedRateID { get; set; }
        public string CropVarietyName { get; set; } = string.Empty;
        public double Rate { get; set; }
        public string RateUnit { get; set; } = string.Empty;
    }

    // extensions
    public static class FieldOperationSeedRateExtensions
    {
        /// <summary>
        /// Builds a new DTO from the source, so later changes to the DTO's properties do not reach
        /// the source object.
        /// </summary>
        public static FieldOperationSeedRateDto ToDto(this IFieldOperationSeedRateProperties source)
        {
            return new FieldOperationSeedRateDto()
            {
                CropPlantingVarietyID = source.CropPlantingVarietyID,
                CropVarietyID = source.CropVarietyID,
                FieldOperationID = source.FieldOperationID,
                FieldOperationSeedRateID = source.FieldOperationSeedRateID,
                FieldWorkOrderSeedRateID = source.FieldWorkOrderSeedRateID,
                CropVarietyName = source.CropVarietyName,
                Rate = source.Rate,
                RateUnit = source.RateUnit
            };
        }

        /// <summary>
        /// The source can be any implementation, not only the DTO. The linking IDs
        /// (CropPlantingVarietyID, CropVarietyID, FieldOperationID, FieldWorkOrderSeedRateID) are
        /// always copied; only the record's own ID is guarded.
        /// </summary>
        public static void FromDto(this IFieldOperationSeedRateProperties target, IFieldOperationSeedRateProperties source, bool includeId = false)
        {
            target.CropPlantingVarietyID = source.CropPlantingVarietyID;
            target.CropVarietyID = source.CropVarietyID;
            target.FieldOperationID = source.FieldOperationID;
            target.FieldWorkOrderSeedRateID = source.FieldWorkOrderSeedRateID;
            target.CropVarietyName = source.CropVarietyName;
            target.Rate = source.Rate;
            target.RateUnit = source.RateUnit;

            // With the default false, the target keeps its existing FieldOperationSeedRateID.
            if (includeId)
            {
                target.FieldOperationSeedRateID = source.FieldOperationSeedRateID;
            }
        }
    }
}
