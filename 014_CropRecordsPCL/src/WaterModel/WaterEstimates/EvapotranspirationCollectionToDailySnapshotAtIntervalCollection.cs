/*
 * Declares an empty class, marked SRDISingleton, with no members.
 */
using Microsoft.Extensions.Logging;
using ValueOf;

namespace CropRecordsPCL.WaterModel.WaterEstimates;

[SRDISingleton]
public class EvapotranspirationCollectionToDailySnapshotAtIntervalCollection()
{
}
