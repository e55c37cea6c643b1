using System.Text.Json.Serialization;

namespace CropRecordsPCL.Models.SoilTest.ImportSoftCoded.Models
{
    /// <summary>
    /// Base for UnitSource polymorphism.
    /// </summary>
    public abstract class UnitSource
    {
        /// <summary>
        /// The protected constructor means only subclasses can be created; the converter handles
        /// only FixedUnitSource.
        /// </summary>
        protected UnitSource() { }
    }

    /// <summary>
    /// Fixed unit value (e.g., "ppm", "meq/100g", "lbs/acre").
    /// Used for legacy columns or when units are hardcoded rather than file-driven.
    /// </summary>
    public class FixedUnitSource : UnitSource
    {
        public required string Unit { get; set; }
    }
}
