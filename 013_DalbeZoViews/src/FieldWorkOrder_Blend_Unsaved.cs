/*
 * Plain data holder for a blend's ID, rate and total quantity, with their unit strings.
 */
namespace DalbeZo.Views
{
    public class FieldWorkOrder_Blend_Unsaved
    {
        public System.Guid BlendID = System.Guid.Empty;
        public double Rate;
        public string RateUnit = "";
        public double TotalQuantityOfProduct;
        public string TotalQuantityUnit = "";
    }
}
