/*
 * Flat data for a farm's fertilizer blend: description, display lines, units, application period,
 * liquid and obsolete flags, and six numbered fertilizer slots.
 */
namespace CropRecordsPCL.Models
{
    public interface IBlendProperties
    {
        public string ApplicationPeriod { get; set; }
        public System.Guid BlendID { get; set; }
        public string ColDescLine1 { get; set; }
        public string ColDescLine2 { get; set; }
        public string DefaultUnits { get; set; }
        public string Description { get; set; }
        public System.Guid FarmID { get; set; }
        /// <summary>
        /// Each FertilizerIDn pairs with FertilizerPctn as one slot. IBlend numbers its
        /// IFertilizer1 to IFertilizer6 properties the same way, so a slot change touches all
        /// three.
        /// </summary>
        public System.Guid FertilizerID1 { get; set; }
        public System.Guid FertilizerID2 { get; set; }
        public System.Guid FertilizerID3 { get; set; }
        public System.Guid FertilizerID4 { get; set; }
        public System.Guid FertilizerID5 { get; set; }
        public System.Guid FertilizerID6 { get; set; }
        public double FertilizerPct1 { get; set; }
        public double FertilizerPct2 { get; set; }
        public double FertilizerPct3 { get; set; }
        public double FertilizerPct4 { get; set; }
        public double FertilizerPct5 { get; set; }
        public double FertilizerPct6 { get; set; }
        public bool Liquid { get; set; }
        public bool Obsolete { get; set; }
        public string VRShortName { get; set; }
    }
}
