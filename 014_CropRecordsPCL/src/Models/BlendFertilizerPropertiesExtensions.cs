/*
 * Converts blend fertilizer components to and from DTOs and turns them into nutrient totals. ToDto
 * and FromDto copy properties field by field, and FromBlend seeds a component from its parent
 * blend with default availabilities. The nutrient methods scale each content by its availability
 * and blend share. ToNutrients and the percentage-weighted sums do this directly in doubles. The
 * lbs-per-acre path goes through a temporary FertilizerDto scaled up by DecimalSaver, so that N,
 * P, K and S can be rounded to whole numbers before the scale is divided back out. Unit lookups
 * wrap DefaultUnits in a temporary BlendDto to reuse the blend extensions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;

namespace CropRecordsPCL.Models;
/// <summary>
/// Contains extension methods for the <see cref="IBlendFertilizerProperties"/> interface.
/// This is in a common class referencing System.ComponentModel.DataAnnotations so that the Xamarin module(s)
/// that cannot use this namespace can still reference the interface.
/// </summary> 
public static class BlendFertilizerPropertiesExtensions
{
    /// <summary>
    /// Scale applied in ToFertilizerProperties and divided out again in
    /// ToNutrientLbsPerAcresFactors. It lets integer rounding keep five extra digits: 46 × 0.4 =
    /// 18.4 is stored as 1,840,000 rather than 18.
    /// </summary>
    private const int DecimalSaver = 100000;

    /// <summary>
    /// Copies every interface property into a new BlendFertilizerDto, ID included; a null source
    /// throws NullReferenceException.
    /// </summary>
    public static BlendFertilizerDto ToDto( this IBlendFertilizerProperties source) 
    {
        return new BlendFertilizerDto
        {
            ColDescLine1 = source.ColDescLine1, ColDescLine2 = source.ColDescLine2, DefaultUnits = source.DefaultUnits,
            Description = source.Description, BlendFertilizerID = source.BlendFertilizerID, BlendID = source.BlendID,
            FertilizerName = source.FertilizerName, GallonsUSPerTonne = source.GallonsUSPerTonne,
            Liquid = source.Liquid, BlendPercent = source.BlendPercent, N = source.N, P = source.P, K = source.K,
            S = source.S, Ca = source.Ca, Mg = source.Mg, Zn = source.Zn, Cu = source.Cu, B = source.B, Mn = source.Mn,
            Fe = source.Fe, CCE = source.CCE, OrganicCarbon = source.OrganicCarbon,
            N_PercentAvailable = source.N_PercentAvailable, P_PercentAvailable = source.P_PercentAvailable,
            K_PercentAvailable = source.K_PercentAvailable, S_PercentAvailable = source.S_PercentAvailable,
            Ca_PercentAvailable = source.Ca_PercentAvailable, Mg_PercentAvailable = source.Mg_PercentAvailable,
            Zn_PercentAvailable = source.Zn_PercentAvailable, Cu_PercentAvailable = source.Cu_PercentAvailable,
            B_PercentAvailable = source.B_PercentAvailable, Mn_PercentAvailable = source.Mn_PercentAvailable,
            Fe_PercentAvailable = source.Fe_PercentAvailable, CCE_PercentAvailable = source.CCE_PercentAvailable,
            OrganicCarbon_PercentAvailable = source.OrganicCarbon_PercentAvailable, Obsolete = source.Obsolete,
            Packaging = source.Packaging, VRShortName = source.VRShortName,
        };
    }

    /// <summary>
    /// Values are read from target and written onto the extended source object, the opposite of
    /// what the parameter names suggest.
    /// </summary>
    public  static void FromDto(this IBlendFertilizerProperties source, IBlendFertilizerProperties target, bool includeId = false)
    {
        // BlendFertilizerID is overwritten only on request, so by default the receiver keeps its
        // own ID while BlendID and every other field are replaced.
        if (includeId)
        {
            source.BlendFertilizerID = target.BlendFertilizerID;
        }
        source.ColDescLine1 = target.ColDescLine1;
        source.ColDescLine2 = target.ColDescLine2;
        source.DefaultUnits = target.DefaultUnits;
        source.Description = target.Description;
        source.BlendID = target.BlendID;
        source.FertilizerName = target.FertilizerName;
        source.GallonsUSPerTonne = target.GallonsUSPerTonne;
        source.Liquid = target.Liquid;
        source.BlendPercent = target.BlendPercent;
        source.N = target.N;
        source.P = target.P;
        source.K = target.K;
        source.S = target.S;
        source.Ca = target.Ca;
        source.Mg = target.Mg;
        source.Zn = target.Zn;
        source.Cu = target.Cu;
        source.B = target.B;
        source.Mn = target.Mn;
        source.Fe = target.Fe;
        source.CCE = target.CCE;
        source.OrganicCarbon = target.OrganicCarbon;
        source.N_PercentAvailable = target.N_PercentAvailable;
        source.P_PercentAvailable = target.P_PercentAvailable;
        source.K_PercentAvailable = target.K_PercentAvailable;
        source.S_PercentAvailable = target.S_PercentAvailable;
        source.Ca_PercentAvailable = target.Ca_PercentAvailable;
        source.Mg_PercentAvailable = target.Mg_PercentAvailable;
        source.Zn_PercentAvailable = target.Zn_PercentAvailable;
        source.Cu_PercentAvailable = target.Cu_PercentAvailable;
        source.B_PercentAvailable = target.B_PercentAvailable;
        source.Mn_PercentAvailable = target.Mn_PercentAvailable;
        source.Fe_PercentAvailable = target.Fe_PercentAvailable;
        source.CCE_PercentAvailable = target.CCE_PercentAvailable;
        source.OrganicCarbon_PercentAvailable = target.OrganicCarbon_PercentAvailable;
        source.Obsolete = target.Obsolete;
        source.Packaging = target.Packaging;
        source.VRShortName = target.VRShortName;
    }

    /// <summary>
    /// Copies the blend ID, liquid flag and display text from the parent blend. FertilizerName,
    /// BlendPercent, BlendFertilizerID and the nutrient contents keep their current values.
    /// </summary>
    public static void FromBlend(this IBlendFertilizerProperties target, IBlendProperties source)
    {
        target.BlendID = source.BlendID;

        // Just populate the default available properties.
        target.Liquid = source.Liquid;
        target.ColDescLine1 = source.ColDescLine1;
        target.ColDescLine2 = source.ColDescLine2;
        target.DefaultUnits = source.DefaultUnits;
        target.Description = source.Description;
        target.VRShortName = source.VRShortName;

        // At 100% availability, ToNutrients and the weighted sums pass nutrient contents through
        // unscaled.
        target.N_PercentAvailable = 100;
        target.P_PercentAvailable = 100;
        target.K_PercentAvailable = 100;
        target.S_PercentAvailable = 100;
        target.Ca_PercentAvailable = 100;
        target.Mg_PercentAvailable = 100;
        target.Zn_PercentAvailable = 100;
        target.Cu_PercentAvailable = 100;
        target.B_PercentAvailable = 100;
        target.Mn_PercentAvailable = 100;
        target.Fe_PercentAvailable = 100;
        // CCE and organic carbon start at 0% available; none of the nutrient conversions in this
        // class read these two values.
        target.CCE_PercentAvailable = 0;
        target.OrganicCarbon_PercentAvailable = 0;
    }
        
    /// <summary>
    /// Available amount of each of the eleven nutrients is content × availability / 100, so P = 52
    /// at 80% gives 41.6. CCE and organic carbon are dropped, and BlendPercent is not applied here.
    /// </summary>
    public static NutrientsDto ToNutrients(this IBlendFertilizerProperties source)
    {
        return new NutrientsDto()
        {
            N =  source.N * (source.N_PercentAvailable/100d),
            P =  source.P * (source.P_PercentAvailable/100d),
            K = source.K * (source.K_PercentAvailable / 100d),
            S = source.S * (source.S_PercentAvailable/100d),
            Ca = source.Ca * (source.Ca_PercentAvailable / 100d),
            Mg = source.Mg * (source.Mg_PercentAvailable / 100d),
            Zn = source.Zn * (source.Zn_PercentAvailable / 100d),
            Cu = source.Cu * (source.Cu_PercentAvailable / 100d),
            B = source.B * (source.B_PercentAvailable / 100d),
            Mn = source.Mn * (source.Mn_PercentAvailable / 100d),
            Fe = source.Fe * (source.Fe_PercentAvailable / 100d)
        };
    }

    /// <summary>
    /// Get the nutrients from a collection of <see cref="IBlendFertilizerProperties"/> objects.
    /// Each nutrient value is multiplied by the blend percent and availability percent of each nutrient,
    /// since we are summing the lbs/per acre per bag/bucket/jug (or whatever the unit of volume) nutrient amounts.
    /// </summary>
    /// <returns>An <see cref="INutrients"/> implementation containing each nutrient value for the given blend.</returns>
    public static INutrients ToNutrientLbsPerAcresFactors(this IEnumerable<IBlendFertilizerProperties> sources, IBlendProperties blend)
    {
        // For each component, the code builds a scaled FertilizerDto, takes its normalized ratios,
        // divides every nutrient by DecimalSaver, then sums over all components. A 40% component
        // with N = 46 enters the ratios as N = 1,840,000, and the resulting ratio is reduced by
        // 100,000 before summing.
        return sources.Select(custom =>
            custom.ToFertilizerProperties(blend).ToNutrientNormalizedRatios().ForEachNutrient(x => x / DecimalSaver))
            .GetNutrientsSum();
    }

    /// <summary>
    /// The density comes from a FertilizerDto built against a fresh BlendDto, so Liquid is false
    /// and DefaultUnits is "lbs/ac". GallonsUSPerTonne and FertilizerName come from the component.
    /// </summary>
    public static double LbsPerUsGallon(this IBlendFertilizerProperties source)
    {
        return source.ToFertilizerProperties(new  BlendDto()).LbsPerUsGallon();
    }
        
    /// <remarks>
    /// Needed to convert to a weight fertilizer so we can properly calculate normalized ratios. Keeps integer value to avoid rounding multiple values.
    /// </remarks>
    private static IFertilizerProperties ToFertilizerProperties(this IBlendFertilizerProperties source, IBlendProperties blend)
    {
        // BlendPercent 40 gives 40 / 100 × 100000 = 40000; with N = 46 at 100% availability, N
        // becomes 1,840,000.
        var packedWeightFactor = source.BlendPercent / 100 * DecimalSaver;
        // N, P, K and S go through Convert.ToInt32, which rounds ties to even and throws
        // OverflowException past int.MaxValue. The other nutrients stay unrounded doubles at the
        // same scale. Units, liquid flag and short name come from the blend, not from the
        // component.
        return new FertilizerDto()
        {
            DefaultUnits = blend.DefaultUnits,
            FertilizerName = source.FertilizerName,
            GallonsUSPerTonne = source.GallonsUSPerTonne,
            Liquid = blend.Liquid,
            VRShortName = blend.VRShortName,
            N = Convert.ToInt32(source.N * packedWeightFactor * (source.N_PercentAvailable / 100d)),
            P = Convert.ToInt32(source.P * packedWeightFactor * (source.P_PercentAvailable / 100d)),
            K = Convert.ToInt32(source.K * packedWeightFactor * (source.K_PercentAvailable / 100d)),
            S = Convert.ToInt32(source.S * packedWeightFactor * (source.S_PercentAvailable / 100d)),
            Cu = source.Cu * packedWeightFactor * (source.Cu_PercentAvailable / 100d),
            B = source.B * packedWeightFactor * (source.B_PercentAvailable / 100d),
            Zn = source.Zn * packedWeightFactor * (source.Zn_PercentAvailable / 100d),
            Mn = source.Mn * packedWeightFactor * (source.Mn_PercentAvailable / 100d),
            Fe = source.Fe * packedWeightFactor * (source.Fe_PercentAvailable / 100d),
            Mg = source.Mg * packedWeightFactor * (source.Mg_PercentAvailable / 100d),
            Ca = source.Ca * packedWeightFactor * (source.Ca_PercentAvailable / 100d),
            
            // Not used.
            FertilizerID = Guid.Empty, 
            ColDescLine1 = string.Empty,
            ColDescLine2 = string.Empty,
            DefaultUnitsMetric = string.Empty,
            Description = string.Empty,
            Obsolete = false,
            Packaging = string.Empty
        };
    }

    /// <summary>
    /// Available nutrients scaled by this component's share of the blend: N = 46 at 100%
    /// availability and BlendPercent 40 gives 18.4.
    /// </summary>
    public static NutrientsDto ToPercentageWeightedNutrientsDto(this IBlendFertilizerProperties source)
    {
        return source.ToNutrients().ForEachNutrient(n => n * (source.BlendPercent / 100d)).ToDto();
    }

    /// <summary>
    /// Adds the share-weighted nutrients of all components into per-nutrient totals for the blend,
    /// with no integer rounding.
    /// </summary>
    public static NutrientsDto ToBlendPercentWeightedNutrientsDto(this IEnumerable<IBlendFertilizerProperties> sources)
    {
        return sources.Select(source => source.ToPercentageWeightedNutrientsDto()).GetNutrientsSum()
            .ToDto();
    }

    /// <summary>
    /// Description joins FertilizerName and Description with one space. A null part concatenates as
    /// empty text, so a missing name leaves a leading space.
    /// </summary>
    public static ProductItemDto ToProductItem(this IBlendFertilizerProperties source)
    {
        return new ProductItemDto
        {
            Id = source.BlendFertilizerID,
            Type = "IBlendFertilizerProperties",
            Label = "BlendFertilizer",
            Description = (source.FertilizerName + " " + source.Description),
            ShortDescription = source.VRShortName,
        };
    }
        
    /// <summary>
    /// Reuses the IBlendProperties unit conversion by wrapping DefaultUnits in a temporary BlendDto
    /// whose other members keep their defaults.
    /// </summary>
    public static string GetImperialUnits(this IBlendFertilizerProperties source)
    {
        return new BlendDto { DefaultUnits = source.DefaultUnits }.GetImperialUnits();
    }
    
    /// <summary>
    /// Same wrapping as GetImperialUnits, for the metric units.
    /// </summary>
    public static string GetMetricUnits(this IBlendFertilizerProperties source)
    {
        return new BlendDto { DefaultUnits = source.DefaultUnits }.GetMetricUnits();
    }
}
