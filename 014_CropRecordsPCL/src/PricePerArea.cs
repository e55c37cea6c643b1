/*
 * Holds a price per area tagged with a unit label and adds two such prices.
 */
using System.Globalization;

namespace CropRecordsPCL
{
	public class PricePerArea
	{
		private AreaUOM AreaUOM = new AreaUOMUnknown();
		private string Unit = "";

		public PricePerArea()
		{
		}

		public PricePerArea(string Unit)
		{
			this.Unit = Unit;
		}

		public double PerAcre { get; private set; }

		public double PerHectare
		{
			get { return PerAcre; }
		}

		public string ToString(string Format)
		{
			// The invariant culture keeps a dot as decimal separator, e.g. "12.5 $/ha".
			return PerAcre.ToString(CultureInfo.InvariantCulture) + " $/" + Unit;
		}

		public static PricePerArea operator +(PricePerArea PricePerArea1, PricePerArea PricePerArea2)
		{
			var price = new PricePerArea();

			// Prices with different unit labels are not added; the result then has PerAcre 0 and
			// an empty unit.
			if (string.Compare(PricePerArea1.Unit, PricePerArea2.Unit) == 0)
			{
				price.PerAcre = PricePerArea1.PerAcre + PricePerArea2.PerAcre;
				price.Unit = PricePerArea1.Unit;
			}
			return price;
		}

		public static Cost operator *(PricePerArea price, Area area)
		{
			var cost = new Cost();

			return cost;
		}
	}
}
