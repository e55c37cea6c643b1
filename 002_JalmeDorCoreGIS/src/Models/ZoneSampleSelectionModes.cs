/*
 * Lists the modes for choosing samples per zone, each with a Description attribute holding its
 * display text.
 */
using System.ComponentModel;

namespace JalmeDor.Core.GIS.Models;

public enum ZoneSampleSelectionModes
{
    [Description("Equalize Samples Per Zone")]
    Equal,
    [Description("Sample Based on Zone Size")]
    ZoneSize,
    [Description("Balanced")]
    Balanced
}
