/*
 * Holds a blend's definition as a plain data object: six fertilizer ID slots, each with a matching
 * percentage, liquid and obsolete flags, and display text. All strings start non-null, and the
 * blend-fertilizer extensions create throwaway instances, so these defaults reach their unit and
 * density lookups.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CropRecordsPCL.Models;
/// <summary>
/// Used for Dynamics planning
/// </summary>
public class BlendDto : IBlendProperties
{
    #region IProperties

    public Guid BlendID { get; set; }
    public Guid FarmID { get; set; }
    public Guid FertilizerID1 { get; set; }
    public Guid FertilizerID2 { get; set; }
    public Guid FertilizerID3 { get; set; }
    public Guid FertilizerID4 { get; set; }
    public Guid FertilizerID5 { get; set; }
    public Guid FertilizerID6 { get; set; }
    public double FertilizerPct1 { get; set; }
    public double FertilizerPct2 { get; set; }
    public double FertilizerPct3 { get; set; }
    public double FertilizerPct4 { get; set; }
    public double FertilizerPct5 { get; set; }
    public double FertilizerPct6 { get; set; }
    public bool Liquid { get; set; }
    public bool Obsolete { get; set; }
    /// <summary>
    /// Holds the text "Fall", which Season.FromApplicationPeriod maps back to Season.Fall.
    /// </summary>
    public string ApplicationPeriod { get; set; } = Season.Fall.ToString();
    public string ColDescLine1 { get; set; } = "";
    public string ColDescLine2 { get; set; } = "";
    public string DefaultUnits { get; set; } = "lbs/ac";
    public string Description { get; set; } = "";
    public string VRShortName { get; set; } = "";

    #endregion IProperties
}
