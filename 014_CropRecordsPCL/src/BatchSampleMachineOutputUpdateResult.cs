/*
 * Extends the batch status result with a list of soil test DTOs, passing the batch and samples to
 * the base constructor and keeping the tests alongside them.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models.SoilSamples;
using CropRecordsPCL.Models.SoilTest;
using CropRecordsPCL.Models.SoilTest.SoilTest;

namespace CropRecordsPCL;

public class BatchSampleMachineOutputUpdateResult : BatchStatusChangeResult
{
    public BatchSampleMachineOutputUpdateResult(SoilSampleBatchDto Batch, List<SoilSampleDto> Samples,
        List<SoilTestDto> Tests) : base(Batch, Samples)
    {
        this.Tests = Tests;
    }

    public List<SoilTestDto> Tests { get; set; }
}
