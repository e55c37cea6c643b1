/*
 * Soil profile DTO that implements the profile properties, plus extensions that copy profiles in
 * either direction.
 */
using System;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class QualeVexIOTSoilProfileDto : IQualeVexIOTSoilProfileProperties
{
    /// <summary>
    /// Each new instance gets a fresh id; ToDto then overwrites it with the source's id.
    /// </summary>
    public Guid QualeVexIOTSoilProfileId { get; set; } = Guid.NewGuid();
    public string QualeVexIOTDeviceId { get; set; } = string.Empty;
    public double Depth { get; set; }
    public double WiltingPoint { get; set; }
    public double FieldCapacity { get; set; }
    public double Porosity { get; set; }
    public double Tau { get; set; }
}

public static class QualeVexIOTSoilProfileExtensions
{
    /// <summary>
    /// Copies all seven fields, including the profile id.
    /// </summary>
    public static QualeVexIOTSoilProfileDto ToDto(this IQualeVexIOTSoilProfileProperties that)
    {
        return new QualeVexIOTSoilProfileDto()
        {
            QualeVexIOTSoilProfileId = that.QualeVexIOTSoilProfileId,
            QualeVexIOTDeviceId = that.QualeVexIOTDeviceId,
            Depth = that.Depth,
            WiltingPoint = that.WiltingPoint,
            FieldCapacity = that.FieldCapacity,
            Porosity = that.Porosity,
            Tau = that.Tau
        };
    }


    /// <summary>
    /// Copies the six non-id fields, so an existing profile can be updated without changing its id
    /// unless includeId is true.
    /// </summary>
    public static void FromDto(
        this IQualeVexIOTSoilProfileProperties that,
        IQualeVexIOTSoilProfileProperties dto,
        bool includeId = false)
    {
        that.QualeVexIOTDeviceId = dto.QualeVexIOTDeviceId;
        that.Depth = dto.Depth;
        that.WiltingPoint = dto.WiltingPoint;
        that.FieldCapacity = dto.FieldCapacity;
        that.Porosity = dto.Porosity;
        that.Tau = dto.Tau;
        if (includeId)
        {
            that.QualeVexIOTSoilProfileId = dto.QualeVexIOTSoilProfileId;
        }
    }
}
