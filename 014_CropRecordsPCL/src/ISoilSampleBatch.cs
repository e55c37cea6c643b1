/*
 * Soil sample batch record with a Guid key, an optional batch ID and status, a status history log
 * and a NodaTime creation instant.
 */
using System;
using NodaTime;

namespace CropRecordsPCL;

public interface ISoilSampleBatch
{
    Guid SoilSampleBatchID { get; set; }

    string? BatchID { get; set; }

    StatusHistoryLog StatusHistory { get; set; }

    string? Status { get; set; }
    
    Instant Created { get; set; }
}
