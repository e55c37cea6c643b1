/*
 * One soil profile entry for a string device id at a given Depth, carrying wilting point, field
 * capacity, porosity and Tau as doubles.
 */
using System;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT
{
    public interface IQualeVexIOTSoilProfileProperties
    {
        Guid QualeVexIOTSoilProfileId { get; set; }

        string QualeVexIOTDeviceId { get; set; }

        double Depth { get; set; }

        double WiltingPoint { get; set; }

        double FieldCapacity { get; set; }

        double Porosity { get; set; }

        double Tau { get; set; }
    }

}
