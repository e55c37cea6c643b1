/*
 * Plain batch record with non-null defaults: an empty Guid and empty strings, a new status history
 * log, and Instant.MinValue as the creation time.
 */
using System;
using CropRecordsPCL.Models;
using NodaTime;

namespace CropRecordsPCL;

public class SoilSampleBatchDto : ISoilSampleBatch
{
    public Guid SoilSampleBatchID { get; set; } = Guid.Empty;
    public string BatchID { get; set; } = string.Empty;
    public StatusHistoryLog StatusHistory { get; set; } = new();
    public string Status { get; set; } = string.Empty;
    public Instant Created { get; set; } = Instant.MinValue;
}
