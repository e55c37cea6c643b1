using System.ComponentModel.DataAnnotations;
namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Container for returning units with the blend
    /// </summary>
    public class BlendFertilizerQuantity
    {
        /// <summary>
        /// Pairs a blend component with the quantity applied.
        /// </summary>
        public IBlendFertilizer BlendFertilizer { get; set; }
        public Quantity Quantity { get; set; }
    }
}
