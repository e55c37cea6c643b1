/*
 * Builds an SFactorCollection from one CalculateSFactorCollectionArgs object.
 */
using CropRecordsPCL.WaterModel.SoilWaterPropertiesModels;

namespace CropRecordsPCL.WaterModel.ProbeVMC
{
	public interface IProbeVmcCalculator
	{
		public SFactorCollection CalculateSFactors(CalculateSFactorCollectionArgs args);
	}
}
