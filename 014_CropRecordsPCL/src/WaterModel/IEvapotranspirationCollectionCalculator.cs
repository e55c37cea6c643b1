/*
 * Works on the collection it is passed, since the method returns nothing.
 */
namespace CropRecordsPCL.WaterModel
{
	public interface IEvapotranspirationCollectionCalculator
	{
		public void Calculate(EvapotranspirationCollection evapotranspirationCollection);
	}
}
