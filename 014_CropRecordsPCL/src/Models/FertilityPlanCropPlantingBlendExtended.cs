/*
 * Matches a product name from a variable rate prescription to a crop planting blend entry, then
 * works out the nutrients applied in one zone. Each entry copies its display names from the blend
 * when BlendID is set, otherwise from the fertilizer. The lookup tries Description, VRShortName
 * and ColDescLine1 in turn, then a table of alternate names. For NH3 the table entry depends on a
 * spring or fall guess taken from the prescription file name. The nutrient step converts the zone
 * rate through the matched blend or fertilizer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.Models;

public class FertilityPlanCropPlantingBlendExtended
{
    public IFertilityPlanCropPlantingBlend FertilityPlanCropPlantingBlend { get; }
    public IFertilizer Fertilizer { get; }
    public IBlend Blend { get; }


    /// <summary>
    /// These default to empty, so an entry with no matching blend or fertilizer can still be
    /// compared in the lookups and never equals a non-empty product name.
    /// </summary>
    public string Description { get; } = string.Empty;
    public string VRShortName { get; } = string.Empty;
    public string ColDescLine1 { get; } = string.Empty;


    /// <summary>
    /// BlendID takes precedence: if BlendID is set but blend is null, the names stay empty even
    /// when a fertilizer is supplied.
    /// </summary>
    public FertilityPlanCropPlantingBlendExtended(IFertilityPlanCropPlantingBlend fertilityPlanCropPlantingBlend, IBlend blend, IFertilizer fertilizer)
    {
        FertilityPlanCropPlantingBlend = fertilityPlanCropPlantingBlend;
        Blend = blend;
        Fertilizer = fertilizer;
        if (fertilityPlanCropPlantingBlend.BlendID != Guid.Empty)
        {
            if (blend != null)
            {
                this.Description = blend.Description;
                this.VRShortName = blend.VRShortName;
                this.ColDescLine1 = blend.ColDescLine1;
            }
        }
        else if (fertilityPlanCropPlantingBlend.FertilizerID != Guid.Empty)
        {
            if (fertilizer != null)
            {
                this.Description = fertilizer.Description;
                this.VRShortName = fertilizer.VRShortName;
                this.ColDescLine1 = fertilizer.ColDescLine1;
            }
        }
    }

    /// <summary>
    /// Returns null for an empty name, a crop name, a blank name, or when no stage finds a match;
    /// at each stage the first matching entry in list order wins.
    /// </summary>
    public static FertilityPlanCropPlantingBlendExtended FindFertilityPlanCropPlantingBlendExtended(string productName, List<FertilityPlanCropPlantingBlendExtended> fertilityPlanCropPlantingBlendExtendeds, IVariableRatePrescription prescription, string prescriptionFileName)
    {
        // productName must not be null; Trim would throw.
        var cleanProductName = productName.Trim();

        //We don't want to include the crop or blanks in our check.
        var crops = new List<string>() { "Canola", "Barley", "Oats" };
        var blanks = new List<string>() { "Blank 1", "Blank 2", "Blank 3", "Blank 4", "Blank 5" };
        FertilityPlanCropPlantingBlendExtended result = null;
        // Crop and blank names are compared ignoring case, so "canola" and " BLANK 1 " are both
        // skipped.
        if (cleanProductName != string.Empty && !crops.Contains(cleanProductName, StringComparer.InvariantCultureIgnoreCase) && !blanks.Contains(cleanProductName, StringComparer.InvariantCultureIgnoreCase))
        {
            if (fertilityPlanCropPlantingBlendExtendeds.Any(t => t.Description.Equals(cleanProductName, StringComparison.OrdinalIgnoreCase)))
            {
                result = fertilityPlanCropPlantingBlendExtendeds.FirstOrDefault(t => t.Description.Equals(cleanProductName, StringComparison.OrdinalIgnoreCase));
            }
            else if (fertilityPlanCropPlantingBlendExtendeds.Any(t => t.VRShortName.Equals(cleanProductName, StringComparison.OrdinalIgnoreCase)))
            {
                result = fertilityPlanCropPlantingBlendExtendeds.FirstOrDefault(t => t.VRShortName.Equals(cleanProductName, StringComparison.OrdinalIgnoreCase));
            }
            else if (fertilityPlanCropPlantingBlendExtendeds.Any(t => t.ColDescLine1 == cleanProductName))
            {
                result = fertilityPlanCropPlantingBlendExtendeds.FirstOrDefault(t => t.ColDescLine1.Equals(cleanProductName, StringComparison.OrdinalIgnoreCase));
            }

            else
            {
                // This covers general mismatches that can occur
                List<string> alternateNames = new();
                // These short names are matched ignoring case; the exact names tested below use ==
                // and so must match case exactly, for example "urea" gets no alternate.
                List<string> pkShortNames = new() { "PK", "PK.1", "PK.2", "PK.3", "PK.4", "PK.5", "PK.6", "PK.7", "PK.8", "PK.9", "PK 1", "PK 2", "PK 3", "PK 4", "PK 5" };

                if (pkShortNames.Contains(cleanProductName, StringComparer.InvariantCultureIgnoreCase))
                {
                    alternateNames.Add("PK Blend");
                }
                else if (cleanProductName == "PKS")
                {
                    alternateNames.Add("PKS Blend");
                }
                else if (cleanProductName == "Sulphur")
                {
                    alternateNames.Add("Sulphur Fines");
                }
                else if (cleanProductName == "P SR")
                {
                    alternateNames.Add("Phos SR");
                }
                else if (cleanProductName == "P MRB")
                {
                    alternateNames.Add("Phos MRB");
                }
                else if (cleanProductName == "PK SR")
                {
                    alternateNames.Add("PK Blend SR");
                }
                else if (cleanProductName == "PK MRB")
                {
                    alternateNames.Add("PK Blend MRB");
                }
                else if (cleanProductName == "Urea")
                {
                    alternateNames.Add("Urea (46-0-0)");
                }
                else if (cleanProductName == "AMS")
                {
                    alternateNames.Add("Sulphur Prill (21-0-0-24)");
                }
                else if (cleanProductName == "Phos")
                {
                    alternateNames.Add("Phosphorus");
                }
                else if (cleanProductName == "NS" || cleanProductName == "N/S Blend")
                {
                    alternateNames.Add("NS Blend");
                }
                else if (cleanProductName == "NH3")
                {
                    // The file name date decides which NH3 entry to look for; when it cannot be
                    // read, both names are added.
                    string springFall = TryToGetSpringOrFall(prescription);

                    if (springFall == "Spring" || springFall == "Unknown")
                    {
                        alternateNames.Add("NH3 Spring");
                    }
                    if (springFall == "Fall" || springFall == "Unknown")
                    {
                        alternateNames.Add("NH3 Fall");
                    }
                }
                else if (cleanProductName.StartsWith("PKS.", StringComparison.OrdinalIgnoreCase))
                {
                    // A name such as "PKS.12", not listed above, is tried as both "PKS" and "PKS
                    // Blend".
                    alternateNames.Add("PKS");
                    alternateNames.Add("PKS Blend");
                }
                else if (cleanProductName.StartsWith("PK.", StringComparison.OrdinalIgnoreCase))
                {
                    alternateNames.Add("PK");
                    alternateNames.Add("PK Blend");
                }

                // This assumes that the product name is the same for all fields. This might not always be the case but so far for general mismatches this assumption is okay
                // For the special fertilizers 'NS', 'NH3' and 'PK' this assumption also holds true
                if (alternateNames.Count > 0)
                {
                    // Entry order, not alternate order, decides the result: with both NH3 names,
                    // whichever matching entry comes first in the list is returned.
                    result = fertilityPlanCropPlantingBlendExtendeds.FirstOrDefault(t => alternateNames.Any(s => s.Equals(t.Description, StringComparison.OrdinalIgnoreCase)));
                }
                else
                {
                    result = null;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Returns a default NPKS_lbsPerAcre when the entry is null or has neither a blend nor a
    /// fertilizer.
    /// </summary>
    public static NPKS_lbsPerAcre GetNPKS_LbsPerAcre(FertilityPlanCropPlantingBlendExtended fertilityPlanCropPlantingBlendExtended, VRMRProduct product, int zonenum, bool isMetric)
    {
        NPKS_lbsPerAcre result = new NPKS_lbsPerAcre();
        // zonenum is 1-based: zone 1 reads ZoneRates[0]. It must lie within ZoneRates or indexing
        // throws.
        double rate = product.ZoneRates[zonenum - 1];

        if (fertilityPlanCropPlantingBlendExtended != null)
        {
            if (fertilityPlanCropPlantingBlendExtended.Blend != null)
            {
                // The blend overload takes a unit string while the fertilizer overload takes the
                // metric flag directly.
                result = fertilityPlanCropPlantingBlendExtended.Blend.NPKS_lbsPerAcre_AtRate(rate, isMetric ? "kg/ha" : "lbs/ac");
            }
            else if (fertilityPlanCropPlantingBlendExtended.Fertilizer != null)
            {
                result = fertilityPlanCropPlantingBlendExtended.Fertilizer.NPKS_lbsPerAcre_AtRate(rate, isMetric);
            }
        }

        return result;
    }

    /// <summary>
    /// Expects names ending in a three-letter month then a four-digit year; for "field_apr2024",
    /// "2024" parses and "apr" gives "Spring".
    /// </summary>
    public static string TryToGetSpringOrFall(IVariableRatePrescription variableRatePrescription)
    {
        var result = "Unknown";
        var fileNameLower = variableRatePrescription.PrescriptionFileName.ToLower();
        // Requiring more than seven characters keeps both substrings below within the string.
        if (fileNameLower.Length > 7)
        {
            var year = fileNameLower.Substring(fileNameLower.Length - 4, 4);
            int yearTest = 0;
            if (int.TryParse(year, out yearTest))
            {
                if (yearTest > 2000 && yearTest < 2100)
                {
                    // Any other three letters, such as a misspelled month, leave the result as
                    // "Unknown".
                    switch (fileNameLower.Substring(fileNameLower.Length - 7, 3))
                    {
                        case "jan":
                        case "jun":
                        case "feb":
                        case "mar":
                        case "apr":
                        case "may":
                        case "jul":
                            result = "Spring";
                            break;

                        case "aug":
                        case "sep":
                        case "oct":
                        case "nov":
                        case "dec":
                            result = "Fall";
                            break;
                    }
                }
            }
        }

        return result;
    }
}
