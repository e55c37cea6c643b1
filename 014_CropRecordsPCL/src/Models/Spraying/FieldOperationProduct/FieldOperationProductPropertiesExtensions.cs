/*
 * Maps between any two IFieldOperationProductProperties implementations: ToDto builds a new DTO
 * from a source, and FromDto copies values onto an existing target.
 */
namespace CropRecordsPCL.Models.Spraying.FieldOperationProduct;

public static class FieldOperationProductPropertiesExtensions
{
    /// <summary>
    /// Copies all thirteen properties, including FieldOperationProductID, into a fresh instance
    /// that is separate from the source object.
    /// </summary>
    public static FieldOperationProductDto ToDto(this IFieldOperationProductProperties source)
    {
        return new FieldOperationProductDto
        {
            FieldOperationID = source.FieldOperationID,
            FieldOperationProductID = source.FieldOperationProductID,
            FieldWorkOrderProductID = source.FieldWorkOrderProductID,
            HerbicideID = source.HerbicideID,
            HerbicideGroup = source.HerbicideGroup,
            HerbicideName = source.HerbicideName,
            HoursRainFast = source.HoursRainFast,
            Notes = source.Notes,
            Rate = source.Rate,
            RateType = source.RateType,
            TotalQuantityOfProduct = source.TotalQuantityOfProduct,
            TotalQuantityUnit = source.TotalQuantityUnit,
            Acres = source.Acres
        };
    }

    /// <summary>
    /// Source can be any implementation, not only a DTO. FieldOperationProductID is left alone
    /// unless includeId is true, so by default the target keeps its own id while taking every other
    /// value.
    /// </summary>
    public static void FromDto(this IFieldOperationProductProperties target, IFieldOperationProductProperties source, bool includeId = false)
    {
        target.FieldOperationID = source.FieldOperationID;
        target.FieldWorkOrderProductID = source.FieldWorkOrderProductID;
        target.HerbicideID = source.HerbicideID;
        target.HerbicideGroup = source.HerbicideGroup;
        target.HerbicideName = source.HerbicideName;
        target.HoursRainFast = source.HoursRainFast;
        target.Notes = source.Notes;
        target.Rate = source.Rate;
        target.RateType = source.RateType;
        target.TotalQuantityOfProduct = source.TotalQuantityOfProduct;
        target.TotalQuantityUnit = source.TotalQuantityUnit;
        target.Acres = source.Acres;
        // Only when the caller passes true does the target also take the source's id.
        if (includeId)
        {
            target.FieldOperationProductID = source.FieldOperationProductID;
        }
    }
}
