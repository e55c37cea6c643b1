/*
 * A plain data holder: a start and end date, a precipitation source, an optional source serial
 * number and a display label.
 */
namespace DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations.Tabs;

using System;

public class PrecipitationOverrideEntry
{
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public PrecipitationSource Source { get; set; }
    public int? SourceSerialNumber { get; set; }
    public string DisplayLabel { get; set; } = "";
}
