/*
 * Pairs a batch DTO with its sample DTOs, both fixed at construction; Empty builds a new result on
 * each access, with a null batch and an empty sample list.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models.SoilSamples;

namespace CropRecordsPCL;

public class BatchStatusChangeResult
{
    public BatchStatusChangeResult(SoilSampleBatchDto Batch, List<SoilSampleDto> Samples)
    {
        this.Batch = Batch;
        this.Samples = Samples;
    }

    public SoilSampleBatchDto Batch { get; }
    public List<SoilSampleDto> Samples { get; }

    public static BatchStatusChangeResult Empty => new(null, new List<SoilSampleDto>());
}
