using CropRecordsPCL.Models;

namespace CropRecordsPCL.Alneto;

/// <summary>
/// Registered as a singleton; rows are built from the arguments alone.
/// </summary>
[SRDISingletonAsInterfaces]
public class AlnetoVariableRatePrescriptionDataLoader : IAlnetoVariableRatePrescriptionDataLoader
{
    /*  
     * Dependency injection - Constructor injection pattern
     */
    
    VariableRatePrescriptionFieldProductSummaryFactory _variableRatePrescriptionFieldProductSummaryFactory;

    public AlnetoVariableRatePrescriptionDataLoader(
        VariableRatePrescriptionFieldProductSummaryFactory variableRatePrescriptionFieldProductSummaryFactory)
    {
        _variableRatePrescriptionFieldProductSummaryFactory = variableRatePrescriptionFieldProductSummaryFactory;
    }
    
    /// <summary>
    /// Rows carry only grower, farm, product, rate and unit. Nutrient, practice, additives, method,
    /// depth and app date stay null and are written as empty cells. The date range is not used.
    /// </summary>
    public async Task<List<AlnetoDataRow>> LoadAlnetoDataForVariableRatePrescription(ICompany grower, IFarm farm, IField field,
        AlnetoFieldInfo alnetoFieldInfo, ICropPlanting cropPlanting, AlnetoCropPlantingInfo alnetoCropPlantingInfo,
        IVariableRatePrescriptionProperties variableRatePrescriptionProperties, Helper.DateRange dateRange)
    {
        var retval = new List<AlnetoDataRow>();
        var variableRatePrescriptionData = variableRatePrescriptionProperties.ToData();

        // Summarize the variable rate prescription data from the var-app-join table, products table, var-app-field-join table, and fields table.
        var variableRatePrescriptionFieldProductSummary =
            _variableRatePrescriptionFieldProductSummaryFactory.From_IVariableRatePrescription_Data(variableRatePrescriptionData);

        // Each variable rate prescription has zero or more products. Create a AlnetoDataRow for each product.
        foreach (var summaryProduct in variableRatePrescriptionFieldProductSummary.Products)
        {
            var alnetoDataRow = new AlnetoDataRow
            {
                GrowerName = grower.CompanyName,
                FarmName = farm.FarmName,
                // Since products will cause multiple duplicate rows of these, the extension points will be the
                // duplicates of the Field and CropPlanting information rather than having a flat csv.
                AlnetoFieldInfo = alnetoFieldInfo,
                AlnetoCropPlantingInfo = alnetoCropPlantingInfo,
                
                ProductName = summaryProduct.ProductName,
                
                Rate = summaryProduct.Average,
                Unit = summaryProduct.ProductUnit,
                
            };
            retval.Add(alnetoDataRow);
        }
        
        return retval;
    }
}
