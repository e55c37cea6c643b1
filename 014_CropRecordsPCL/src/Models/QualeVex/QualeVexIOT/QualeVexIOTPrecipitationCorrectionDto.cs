/*
 * Describes a yearly precipitation correction for one serial number: date-range overrides that
 * name a source, plus dated water events with amounts.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class QualeVexIOTPrecipitationCorrectionDto
{
    /// <summary>
    /// Stays Guid.Empty until an id is assigned.
    /// </summary>
    public Guid QualeVexIOTPrecipitationCorrectionId { get; set; } = Guid.Empty;
    public int SerialNumber { get; set; }
    public int Year { get; set; }
    /// <summary>
    /// Both lists start empty, so items can be added without null checks.
    /// </summary>
    public List<QualeVexIOTPrecipitationOverrideDto> Overrides { get; set; } = new();
    public List<QualeVexIOTWaterEventDto> WaterEvents { get; set; } = new();
}

public class QualeVexIOTPrecipitationOverrideDto
{
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public int? SourceSerialNumber { get; set; }
    /// <summary>
    /// An override without a source serial number still carries the "Gauge" source type by default.
    /// </summary>
    public string SourceType { get; set; } = "Gauge";
}

public class QualeVexIOTWaterEventDto
{
    public DateTime Date { get; set; }
    public double AmountMm { get; set; }
    public string Description { get; set; } = "";
}
