using Microsoft.Extensions.Logging;
using ValueOf;
using CropRecordsPCL.TopLevelIsolatingStorage;

namespace CropRecordsPCL.WaterModel.WaterEstimates;

/// <summary>
/// Has no members.
/// </summary>
[SRDISingleton]
public class EvapotranspirationCollectionToDailySnapshotAtIntervalCollection()
{
}
