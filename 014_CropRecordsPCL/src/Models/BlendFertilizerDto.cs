/*
 * Carries one fertilizer component of a blend: its share of the blend (BlendPercent), its nutrient
 * contents, and a matching _PercentAvailable value for each nutrient and for CCE and organic
 * carbon. No defaults are set, so strings start null and numbers start at zero until ToDto or
 * FromBlend in BlendFertilizerPropertiesExtensions fills them.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Used for Dynamics planning
    /// </summary>
    public class BlendFertilizerDto : IBlendFertilizerProperties
    {
        #region IProperties

        public string ColDescLine1 { set; get; }
        public string ColDescLine2 { set; get; }
        public string DefaultUnits { set; get; }
        public string Description { set; get; }
        public Guid BlendFertilizerID { set; get; }
        public Guid BlendID { set; get; }
        public string FertilizerName { set; get; }
        public double GallonsUSPerTonne { set; get; }
        public bool Liquid { set; get; }
        /// <summary>
        /// Percent of the blend this component makes up; 40 means 40%, which the extension methods
        /// turn into a weight of 0.4.
        /// </summary>
        public double BlendPercent { set; get; }
        /// <summary>
        /// Nutrient contents; the extensions scale each one by its _PercentAvailable / 100, so N =
        /// 46 with N_PercentAvailable = 50 yields 23.
        /// </summary>
        public double N { set; get; }
        public double P { set; get; }
        public double K { set; get; }
        public double S { set; get; }
        public double Ca { set; get; }
        public double Mg { set; get; }
        public double Zn { set; get; }
        public double Cu { set; get; }
        public double B { set; get; }
        public double Mn { set; get; }
        public double Fe { set; get; }
        public double CCE { set; get; }
        public double OrganicCarbon { set; get; }
        /// <summary>
        /// FromBlend sets these to 100, and sets CCE and organic carbon availability to 0.
        /// </summary>
        public double N_PercentAvailable { set; get; }
        public double P_PercentAvailable { set; get; }
        public double K_PercentAvailable { set; get; }
        public double S_PercentAvailable { set; get; }
        public double Ca_PercentAvailable { set; get; }
        public double Mg_PercentAvailable { set; get; }
        public double Zn_PercentAvailable { set; get; }
        public double Cu_PercentAvailable { set; get; }
        public double B_PercentAvailable { set; get; }
        public double Mn_PercentAvailable { set; get; }
        public double Fe_PercentAvailable { set; get; }
        public double CCE_PercentAvailable { set; get; }
        public double OrganicCarbon_PercentAvailable { set; get; }
        public bool Obsolete { set; get; }
        public string Packaging { set; get; }
        public string VRShortName { set; get; }

        #endregion
    }
}
