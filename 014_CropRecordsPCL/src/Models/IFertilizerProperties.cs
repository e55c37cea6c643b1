/*
 * Stored columns of a fertilizer: names and descriptions, default units in two forms, packaging,
 * liquid and obsolete flags, a gallons-per-tonne conversion, and a block of numeric properties
 * with one- or two-letter names.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFertilizerProperties
    {
        string ColDescLine1 { get; set; }
        string ColDescLine2 { get; set; }
        string DefaultUnits { get; set; }
        string DefaultUnitsMetric { get; set; }
        string Description { get; set; }
        Guid FertilizerID { get; set; }
        string FertilizerName { get; set; }
        double GallonsUSPerTonne { get; set; }
        bool Liquid { get; set; }
        bool Obsolete { get; set; }
        string Packaging { get; set; }
        string VRShortName { get; set; }

        /// <summary>
        /// These four are int while the two groups below are double, so fractional values fit only
        /// in the later groups.
        /// </summary>
        int N { get; set; }
        int P { get; set; }
        int K { get; set; }
        int S { get; set; }

        double Cu { get; set; }
        double B { get; set; }
        double Zn { get; set; }
        double Mn { get; set; }

        double Fe { get; set; }
        double Mg { get; set; }
        double Ca { get; set; }
    }
}
