/*
 * Carries one sample and test with their machine outputs, which start as an empty list, plus flags
 * recording whether the tests and samples were saved.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.SoilSamples;
using CropRecordsPCL.Models.SoilTest;
using CropRecordsPCL.TelveVex.Data.Machine.Base;

namespace CropRecordsPCL;

public class BatchSampleMachineOutputUpdate
{
    public ISoilSampleProperties Sample { get; set; }
    public ISoilTestProperties Test { get; set; }
    public bool TestsSaved { get; set; }
    public bool SamplesSaved { get; set; }


    public List<TelveVexMachineOutput> Outputs { get; set; } = new();
}
