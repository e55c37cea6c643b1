/*
 * Flat data for one fertilizer entry in a blend, linked by BlendID. It carries the fertilizer's
 * name, thirteen doubles each paired with a percent-available value, a liquid flag, units,
 * packaging and display text.
 */
namespace CropRecordsPCL.Models
{
    public interface IBlendFertilizerProperties
    {
        /// <summary>
        /// Each of the short-named doubles, as well as CCE and OrganicCarbon, has a matching
        /// _PercentAvailable double. A new value of this kind needs both properties added.
        /// </summary>
        public double B { get; set; }
        public double B_PercentAvailable { get; set; }
        /// <summary>
        /// BlendPercent is the only per-blend share on this type. IBlendProperties holds its own
        /// FertilizerPct1 to FertilizerPct6.
        /// </summary>
        public double BlendPercent { get; set; }
        public System.Guid BlendFertilizerID { get; set; }
        public System.Guid BlendID { get; set; }
        public double CCE { get; set; }
        public double CCE_PercentAvailable { get; set; }
        public double Ca { get; set; }
        public double Ca_PercentAvailable { get; set; }
        /// <summary>
        /// ColDescLine1, ColDescLine2 and VRShortName also appear on IBlendProperties.
        /// </summary>
        public string ColDescLine1 { get; set; }
        public string ColDescLine2 { get; set; }
        public double Cu { get; set; }
        public double Cu_PercentAvailable { get; set; }
        public string DefaultUnits { get; set; }
        public string Description { get; set; }
        public string FertilizerName { get; set; }
        public double Fe { get; set; }
        public double Fe_PercentAvailable { get; set; }
        /// <summary>
        /// A plain double with no unit property beside it.
        /// </summary>
        public double GallonsUSPerTonne { get; set; }
        public double K { get; set; }
        public double K_PercentAvailable { get; set; }
        public bool Liquid { get; set; }
        public double Mg { get; set; }
        public double Mg_PercentAvailable { get; set; }
        public double Mn { get; set; }
        public double Mn_PercentAvailable { get; set; }
        public double N { get; set; }
        public double N_PercentAvailable { get; set; }
        public double OrganicCarbon { get; set; }
        public double OrganicCarbon_PercentAvailable { get; set; }
        public bool Obsolete { get; set; }
        public string Packaging { get; set; }
        public double P { get; set; }
        public double P_PercentAvailable { get; set; }
        public double S { get; set; }
        public double S_PercentAvailable { get; set; }
        public string VRShortName { get; set; }
        public double Zn { get; set; }
        public double Zn_PercentAvailable { get; set; }
    }
}
