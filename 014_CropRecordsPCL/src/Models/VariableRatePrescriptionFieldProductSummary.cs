/*
 * Reduces parsed prescription data to a flat list of each product's name, unit and average. The
 * factory returns null unless it is given a version-one prescription. It then copies each product
 * in order into a new summary whose list starts empty.
 */
#nullable disable

using System.Collections.Generic;
using CsvHelper.Configuration.Attributes;

namespace CropRecordsPCL.Models
{
    public class VariableRatePrescriptionFieldProductSummary
    {
        public List<VariableRatePrescriptionFieldProductSummaryProduct> Products { get; set; } = new List<VariableRatePrescriptionFieldProductSummaryProduct>();
    }

    [SRDISingleton]
    public class VariableRatePrescriptionFieldProductSummaryFactory
    {
        public VariableRatePrescriptionFieldProductSummary From_IVariableRatePrescription_Data(IVariableRatePrescription_Data variableRatePrescription)
        {
            if (variableRatePrescription == null) return null;

            VariableRatePrescription_Data_V1 v1 = variableRatePrescription as VariableRatePrescription_Data_V1;
            // Any other implementation of the data interface yields null rather than an empty
            // summary.
            if (v1 == null) return null;

            VariableRatePrescriptionFieldProductSummary pSummary = new VariableRatePrescriptionFieldProductSummary();

            // One entry is added per product, so the summary matches v1.Products in count and
            // order.
            foreach (VRMRProduct product in v1.Products)
            {
                VariableRatePrescriptionFieldProductSummaryProduct pSummaryProduct = new VariableRatePrescriptionFieldProductSummaryProduct
                {
                    ProductName = product.ProductName,
                    ProductUnit = product.ProductUnit,
                    Average = product.Average
                };
                pSummary.Products.Add(pSummaryProduct);
            }

            return pSummary;
        }
    }

    public class VariableRatePrescriptionFieldProductSummaryProduct
    {
        public string ProductName { get; set; } = "";
        public string ProductUnit { get; set; } = "";
        public double Average { get; set; } = 0;
    }

}
