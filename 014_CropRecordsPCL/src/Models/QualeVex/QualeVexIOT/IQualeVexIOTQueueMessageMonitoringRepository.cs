/*
 * Reads queue message error rows in two ways, either filtered by a from-date or for one serial
 * number. Each call takes an optional cancellation token that may be null.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public interface IQualeVexIOTQueueMessageMonitoringRepository
{
    Task<IEnumerable<SwaterWaterIOTQueueMessageMonitoringDto>> GetQueueMessageErrorsAsync(DateTime fromDate,
        CancellationToken? ct = null);

    Task<IEnumerable<SwaterWaterIOTQueueMessageMonitoringDto>> GetQueueMessageErrorsBySerialNumberAsync(
        int serialNumber,
        CancellationToken? ct = null);
}
