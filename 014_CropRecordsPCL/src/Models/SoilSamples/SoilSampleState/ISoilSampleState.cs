/*
 * A named soil sample state recording the sample and the user who changed it; Name is read-only.
 */
using System;

namespace CropRecordsPCL.Models.SoilSamples.SoilSampleState
{
    public interface ISoilSampleState
    {
        string Name { get; }
        Guid SoilSampleId { get; set;  }
        Guid StateChangerUserId { get; set;  }
    }
}
