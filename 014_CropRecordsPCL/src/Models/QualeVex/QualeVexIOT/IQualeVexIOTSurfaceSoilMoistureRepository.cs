/*
 * Surface soil moisture queries for one serial number. Surface profiles and previous surface
 * moisture readings each come back as a string-keyed dictionary; the previous readings are scoped
 * to a surface depth id and a sequence number. Pending surface records are read for a surface
 * depth id from an install date.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public interface IQualeVexIOTSurfaceSoilMoistureRepository
{
    Task<Dictionary<string, IQualeVexIOTSoilProfileProperties>> GetSurfaceProfilesAsync(int serialNumber,
        CancellationToken? ct = null);

    Task<Dictionary<string, IQualeVexIOTSoilMoistureProperties>> GetPreviousSurfaceSoilMoistureAsync(int serialNumber,
        Guid surfaceDepthId,
        int sequenceNumber,
        CancellationToken? ct = null);

    Task<IEnumerable<QualeVexIOTSurfaceMoistureDto>> GetPendingSurfaceRecordsAsync(int serialNumber, Guid surfaceDepthId,
        DateOnly installDate, CancellationToken? ct = null);
}
