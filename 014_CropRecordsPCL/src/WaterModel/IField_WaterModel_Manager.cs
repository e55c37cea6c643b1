/*
 * Generates water maps for one field at a given time, asynchronously and with cancellation,
 * returning a GenerateWaterMapsResult.
 */
using CropRecordsPCL.WaterModel.WaterEstimates;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.WaterModel
{
	public interface IField_WaterModel_Manager
	{
		Task<GenerateWaterMapsResult> GenerateWaterMaps(HydrologyMap_FieldInfo hydrologyMap_FieldInfo,
			DateTime timeOfMapToBeGenerated, CancellationToken cancellationToken);
	}
}
