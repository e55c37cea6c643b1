/*
 * Soil sampler entry whose equality and hash code depend only on Contact, so Season plays no part.
 */
using CropRecordsPCL.Models;

namespace CropRecordsPCL.TelveVex.Data.DTO;

public class TelveVexFarmResultSoilSamplerDto
{
    public override bool Equals(object? obj)
    {
        return obj is TelveVexFarmResultSoilSamplerDto x && Equals(x);
    }

    public bool Equals(TelveVexFarmResultSoilSamplerDto? other)
    {
        // Contact alone decides equality, so the same contact with different Season values
        // compares equal.
        return Contact.Equals(other?.Contact);
    }

    public override int GetHashCode()
    {
        return Contact.GetHashCode();
    }

    public string Season { get; set; } = string.Empty;

    public ContactEssentialsDto Contact { get; set; } = new();
}
