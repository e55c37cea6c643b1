
/*
 * Extensions on work orders. One builds a readable list of the kinds of work an order covers.
 * Three walk a list of orders and mark incomplete ones complete as recommended, or set or clear
 * consultant approval, passing the given source screen Guid along.
 */
namespace CropRecordsPCL.Models.FieldWorkOrder.FieldWorkOrder;

public static class IFieldWorkOrderManager
{

    /// <summary>
    /// Labels follow a fixed order and are joined with ", ". For example, an order with the
    /// fertilizer and spray flags set gives "Fertilizer, Spray", and an order with no flags set
    /// gives an empty string.
    /// </summary>
    public static string GetWorkOrderTypes(this IFieldWorkOrder fieldWorkOrder)
    {
        var workOrders = new List<string>();

        if (fieldWorkOrder.IsFertilizerWorkOrder)
        {
            workOrders.Add("Fertilizer");
        }
        if (fieldWorkOrder.IsFieldWorkWorkOrder)
        {
            workOrders.Add("Field Work");

        }
        if (fieldWorkOrder.IsGroundTruthWorkOrder)
        {
            workOrders.Add("Ground Truth");
        }
        if (fieldWorkOrder.IsHarvestWorkOrder)
        {
            workOrders.Add("Harvest");
        }
        if (fieldWorkOrder.IsMappingWorkOrder)
        {
            workOrders.Add("Mapping");
        }
        if (fieldWorkOrder.IsReportingWorkOrder)
        {
            workOrders.Add("Reporting");
        }
        if (fieldWorkOrder.IsSeedWorkOrder)
        {
            workOrders.Add("Seed");
        }
        if (fieldWorkOrder.IsSoilTestWorkOrder)
        {
            workOrders.Add("Soil Test");
        }
        if (fieldWorkOrder.IsSprayWorkOrder)
        {
            workOrders.Add("Spray");
        }
        if (fieldWorkOrder.IsSwatMapsWorkOrder)
        {
            workOrders.Add("Swat Maps");
        }
        if (fieldWorkOrder.IsVariableRateWorkOrder)
        {
            workOrders.Add("Variable Rate");
        }
        if (fieldWorkOrder.IsWeedObservationWorkOrder)
        {
            workOrders.Add("Weed Observation");
        }
        
        return string.Join(", ", workOrders);
    }

    /// <summary>
    /// Skips orders already marked Completed, so running it again does not repeat completion for
    /// them. The farm contact's ID is read once for each incomplete order, so farmContact is only
    /// touched when such an order exists.
    /// </summary>
    public static void CompleteFieldWorkOrdersAsRecommended(
        this List<IFieldWorkOrder> fieldWorkOrders,
        IFarmContact farmContact,
        Guid sourceScreen)
    {
        foreach (var fieldWorkOrder in fieldWorkOrders)
        {
            if (!fieldWorkOrder.Completed)
            {
                fieldWorkOrder.CompletedWorkOrderAsRecommended(farmContact.FarmContactID, sourceScreen);
            }
        }
    }

    /// <summary>
    /// Only orders whose flag actually changes are saved, so a list that is already fully approved
    /// produces no saves.
    /// </summary>
    public static void SetAllToApprovedByConsultant(this List<IFieldWorkOrder> fieldWorkOrders, Guid sourceScreen)
    {
        foreach (var fieldWorkOrder in fieldWorkOrders)
        {
            if (!fieldWorkOrder.ApprovedByConsultant)
            {
                fieldWorkOrder.ApprovedByConsultant = true;
                fieldWorkOrder.Save(sourceScreen);
            }
        }
    }

    /// <summary>
    /// The mirror of SetAllToApprovedByConsultant: only orders currently approved are changed and
    /// saved, each with the given source screen.
    /// </summary>
    public static void SetAllToNotApprovedByConsultant(this List<IFieldWorkOrder> fieldWorkOrders, Guid sourceScreen)
    {
        foreach (var fieldWorkOrder in fieldWorkOrders)
        {
            if (fieldWorkOrder.ApprovedByConsultant)
            {
                fieldWorkOrder.ApprovedByConsultant = false;
                fieldWorkOrder.Save(sourceScreen);
            }
        }
    }
}
