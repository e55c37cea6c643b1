/*
 * A plain data holder: a date, an amount in millimetres, and a description.
 */
namespace DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations.Tabs;

using System;

public class WaterEventEntry
{
    public DateTime Date { get; set; }
    public double AmountMm { get; set; }
    public string Description { get; set; } = "";
}
