/*
 * Holds one row of the fertility plan product summary. Raw quantities and unit labels are kept out
 * of the XML, and the formatted properties combine them into display text during serialization.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Nutrients;
using System.Xml.Serialization;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Products in the Product Summary will have this item. There will be a single line in 
    /// the product summary for each product and blend.
    /// </summary>
    [XmlType("ProductSummaryItem")]
    public class FertilityPlanProductSummaryItem
    {
        // ProductName for this item as shown in the report.
        public string ProductName { get; set; } = string.Empty;

        /// <summary>
        /// The raw values and units below are XmlIgnore, so only the formatted strings reach the
        /// XML.
        /// </summary>
        [XmlIgnore]
        public string QtyUnit { get; set; } = string.Empty;

        [XmlIgnore]
        public string BulkUnit { get; set; } = string.Empty;

        [XmlIgnore]
        public double QtyAppliedValue;

        [XmlIgnore]
        public double BulkAppliedValue;

        /// <summary>
        /// The empty setter makes this a read/write property, which XmlSerializer requires before
        /// it will write the getter's value; anything read back is discarded. A zero quantity gives
        /// an empty cell. Otherwise the result is the formatted number, followed by a space and the
        /// unit when one is set. BulkAppliedFormatted works the same way.
        /// </summary>
        public string QtyAppliedFormatted
        {
            get
            {
                if (QtyAppliedValue == 0)
                {
                    return string.Empty;
                }

                string ret = QtyAppliedValue.ToProductWeightFormattedString();
                if (string.IsNullOrEmpty(QtyUnit) == false)
                {
                    return ret + " " + QtyUnit;
                }
                return ret;
            }
            set { }
        }

        public string BulkAppliedFormatted
        {
            get
            {
                if (BulkAppliedValue == 0)
                {
                    return string.Empty;
                }

                string ret = BulkAppliedValue.ToProductWeightFormattedString();
                if (string.IsNullOrEmpty(BulkUnit) == false)
                {
                    return ret + " " + BulkUnit;
                }
                return ret;
            }
            set { }
        }

        public string NPKS { get; set; } = string.Empty;

        public string PriceFormatted { get; set; } = string.Empty;

        /// <summary>
        /// Stored as text, defaulting to "false", and not as a bool.
        /// </summary>
        public string IsBlendComponent { get; set; } = "false";

        public string BlendParentName { get; set; } = string.Empty;

        public string RowColor { get; set; } = "#FFFFFF";

        public string KeepWithNext { get; set; } = "auto";

        public string KeepWithPrevious { get; set; } = "auto";
    }
}
