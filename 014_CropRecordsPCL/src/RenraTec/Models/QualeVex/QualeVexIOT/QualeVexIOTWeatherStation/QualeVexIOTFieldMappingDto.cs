/*
 * Data object linking a weather station serial number to a farm and field over an install period,
 * with extensions that copy it to and from any IQualeVexIOTFieldMappingProperties implementation.
 * Equals on the DTO and IsEquivalentTo on the interface compare the same seven properties. Two
 * mappings match only when the id, station, field, farm, both dates and the active flag all agree.
 */
using System;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;

namespace RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;

public class QualeVexIOTFieldMappingDto : IQualeVexIOTFieldMappingProperties
{
    public Guid QualeVexIOTFieldMappingId { get; set; }

    public int QualeVexIOTWeatherStationSerialNumber { get; set; }
    public Guid FieldId { get; set; }
    public Guid FarmId { get; set; }
    public DateOnly InstallDate { get; set; }
    public DateOnly UninstallDate { get; set; }
    public bool Active { get; set; }

    /// <summary>
    /// Any object that is not a QualeVexIOTFieldMappingDto, including null, compares unequal; an
    /// instance of a derived class can still compare equal.
    /// </summary>
    public override bool Equals(object? other)
    {
        if (other is not QualeVexIOTFieldMappingDto that) return false;
        return QualeVexIOTFieldMappingId == that.QualeVexIOTFieldMappingId &&
               QualeVexIOTWeatherStationSerialNumber == that.QualeVexIOTWeatherStationSerialNumber &&
               FieldId == that.FieldId &&
               FarmId == that.FarmId &&
               InstallDate == that.InstallDate &&
               UninstallDate == that.UninstallDate &&
               Active == that.Active;
    }
}

public static class QualeVexIOTFieldMappingPropertiesExtensions
{
    /// <summary>
    /// Builds a new DTO from any implementation, id included.
    /// </summary>
    public static QualeVexIOTFieldMappingDto ToDto(this IQualeVexIOTFieldMappingProperties that) => new()
    {
        QualeVexIOTFieldMappingId = that.QualeVexIOTFieldMappingId,
        QualeVexIOTWeatherStationSerialNumber = that.QualeVexIOTWeatherStationSerialNumber,
        FieldId = that.FieldId,
        FarmId = that.FarmId,
        InstallDate = that.InstallDate,
        UninstallDate = that.UninstallDate,
        Active = that.Active
    };

    /// <summary>
    /// Copies every property except the id unless includeId is true, so an existing row keeps its
    /// identity while taking the other values.
    /// </summary>
    public static void FromDto(
        this IQualeVexIOTFieldMappingProperties that,
        IQualeVexIOTFieldMappingProperties dto,
        bool includeId = false)
    {
        that.QualeVexIOTWeatherStationSerialNumber = dto.QualeVexIOTWeatherStationSerialNumber;
        that.FieldId = dto.FieldId;
        that.FarmId = dto.FarmId;
        that.InstallDate = dto.InstallDate;
        that.UninstallDate = dto.UninstallDate;
        that.Active = dto.Active;

        if (includeId)
        {
            that.QualeVexIOTFieldMappingId = dto.QualeVexIOTFieldMappingId;
        }
    }

    /// <summary>
    /// Same rule as Equals, but it works across implementations of the interface; a null other
    /// returns false.
    /// </summary>
    public static bool IsEquivalentTo(this IQualeVexIOTFieldMappingProperties self, IQualeVexIOTFieldMappingProperties other)
    {
        if (other is null) return false;

        return self.QualeVexIOTFieldMappingId == other.QualeVexIOTFieldMappingId &&
               self.QualeVexIOTWeatherStationSerialNumber == other.QualeVexIOTWeatherStationSerialNumber &&
               self.FieldId == other.FieldId &&
               self.FarmId == other.FarmId &&
               self.InstallDate == other.InstallDate &&
               self.UninstallDate == other.UninstallDate &&
               self.Active == other.Active;
    }
}
