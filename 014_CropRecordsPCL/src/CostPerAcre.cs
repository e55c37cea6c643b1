/*
 * Cost per acre as a number; times AcresQuantity it yields a total Cost, e.g. 12.5 $/ac × 40 ac =
 * 500, and two per-acre costs add.
 */
namespace CropRecordsPCL
{
	public class CostPerAcre
	{
		public double Value;

		public static Cost operator *(CostPerAcre CostPerAcre1, AcresQuantity Acres1)
		{
			var cost = new Cost();

			cost.Value = CostPerAcre1.Value * Acres1.Value;

			return cost;
		}

		public static CostPerAcre operator +(CostPerAcre CostPerAcre1, CostPerAcre CostPerAcre2)
		{
			var costPerAcre = new CostPerAcre();
			costPerAcre.Value = CostPerAcre1.Value + CostPerAcre2.Value;
			return costPerAcre;
		}
	}
}
