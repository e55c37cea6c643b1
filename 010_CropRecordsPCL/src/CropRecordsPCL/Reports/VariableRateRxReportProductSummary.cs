/*
 * An XML-serialized record, with element name ProductSummary, of one product's total amount in a
 * variable-rate Rx report. The unit objects are excluded from serialization; only the unit's
 * display name, the raw total and its formatted text are written.
 */
using System;
using CropRecordsPCL.Nutrients;
using CropRecordsPCL.Models;
using System.Xml.Serialization;
using CropRecordsPCL;

namespace CropRecordsPCL.Reports
{
    [XmlType("ProductSummary")]
    public class VariableRateRxReportProductSummary
    {
        [XmlIgnore]
        public RatePerAreaUnitOfMeasure ProductRateUnit { get; set; }
        [XmlIgnore]
        public QuantityUnit ProductWeightUnit { get; set; }
        public string ProductWeightUnitName { get; set; }
        public double ProductWeight { get; set; }
        public string ProductWeightFormatted
        {
            get
            {
                // Precision shrinks as the value grows. Examples: 9.5 gives "9.500", 42.1 gives
                // "42.10", 512.34 gives "512.3", and 1234.2 is rounded up to "1,235". The setter
                // discards its value, so a deserialized object always recomputes this from
                // ProductWeight.
                string returnValue;
                if (ProductWeight < 100)
                {
                    if (ProductWeight < 10)
                    {
                        returnValue = ProductWeight.ToString("F3");
                    }
                    else
                    {
                        returnValue = ProductWeight.ToString("F2");
                    }
                }
                else if (ProductWeight < 1000)
                {
                    returnValue = ProductWeight.ToString("F1");
                }
                else
                {
                    returnValue = Math.Ceiling(ProductWeight).ToString("#,##0");
                }
                return returnValue;
            }
            set { return; }
        }

        public string VRShortName { get; set; } = string.Empty;

        public Guid ProductID { get; set; } = Guid.Empty;
    }
}
