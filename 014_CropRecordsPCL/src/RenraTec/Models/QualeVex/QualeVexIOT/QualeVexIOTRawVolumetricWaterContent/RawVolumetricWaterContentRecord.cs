/*
 * Plain record of one volumetric water content reading for a zone, depth and date.
 */
using System;

namespace RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTRawVolumetricWaterContent;

public class RawVolumetricWaterContentRecord
{
    public int Zone { get; set; }
    public double Depth { get; set; }
    public double VolumetricWaterContent { get; set; }
    public DateTime Date { get; set; }
}
