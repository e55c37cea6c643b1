using System.Collections.Generic;

namespace DalbeZo.Views.VariableRate.FieldVRDefaults;

/// <summary>
/// Zone statistics as ADMS copies them to the clipboard (XML): one entry per zone with its area.
/// </summary>
public class ZoneStats
{
    public List<ZoneStat> ZoneStatsList { get; set; } = new();
}

public class ZoneStat
{
    public double Area { get; set; }
}
