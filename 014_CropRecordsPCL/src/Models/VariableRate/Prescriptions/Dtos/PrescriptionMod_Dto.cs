/*
 * Groups a modification's layers, source file, operation, rate and unit, a no-product flag and
 * NetTopologySuite geometries. Every member starts empty, zero or false except Interpolated, which
 * defaults to true.
 */
using NetTopologySuite.Geometries;
using NetTopologySuite.Utilities;

namespace CropRecordsPCL.Models.VariableRate.Prescriptions.Dtos;

public class PrescriptionMod_Dto
{
    public List<PrescriptionModLayer_Dto> Layers { get; set; } = new();
    public string File { get; set; } = string.Empty;
    public string Operation { get; set; } = string.Empty;
    public double Rate { get; set; }
    public string Unit { get; set; } = string.Empty;
    public bool Interpolated { get; set; } = true;
    public bool ApplyToNoProductApplied { get; set; }
    public List<Geometry> Geometries { get; set; } = new();

    public PrescriptionMod_Dto()
    {
    }
}
