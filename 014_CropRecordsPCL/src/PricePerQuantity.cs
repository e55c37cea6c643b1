/*
 * Multiplies a unit price by an application rate to get cost per acre. The operator converts the
 * price in cascading steps (tonne or ton to kg, t or lb; US and imperial gallons; lb to gallons or
 * litres via product density) until its unit matches the rate's, then scales by area unit.
 */
namespace CropRecordsPCL
{
	public class PricePerQuantity
	{
		public string UnitPer = "lb";
		public double Price;
		// Lbs/ImperialGallon
		public double LbsPerImperialGallon;

		public static CostPerAcre operator *(PricePerQuantity PricePerQuantity1, QuantityPerArea QuantityPerArea1)
		{
			CostPerAcre retVal = new CostPerAcre();

			// Working on a copy keeps the conversions below from changing the caller's price
			// object, which may be shared, for example from the price cache.
			PricePerQuantity1 = new PricePerQuantity { Price = PricePerQuantity1.Price, UnitPer = PricePerQuantity1.UnitPer, LbsPerImperialGallon = PricePerQuantity1.LbsPerImperialGallon };

			if (string.Compare(PricePerQuantity1.UnitPer, "tonne") == 0 & string.Compare(QuantityPerArea1.UnitOf, "kg") == 0)
			{
				PricePerQuantity1.UnitPer = "kg";
				PricePerQuantity1.Price /= 1000.0;
			}
			else if (string.Compare(PricePerQuantity1.UnitPer, "tonne") == 0 & string.Compare(QuantityPerArea1.UnitOf, "t") == 0)
			{
				PricePerQuantity1.UnitPer = "t";
			}
			else if (string.Compare(PricePerQuantity1.UnitPer, "tonne") == 0 & string.Compare(QuantityPerArea1.UnitOf, "t") != 0)
			{
				PricePerQuantity1.UnitPer = "lb";
				PricePerQuantity1.Price /= 2204.62;
			}

			if (string.Compare(PricePerQuantity1.UnitPer, "ton") == 0 & string.Compare(QuantityPerArea1.UnitOf, "kg") == 0)
			{
				PricePerQuantity1.UnitPer = "kg";
				PricePerQuantity1.Price /= 907.184;
			}
			else if (string.Compare(PricePerQuantity1.UnitPer, "ton") == 0 & string.Compare(QuantityPerArea1.UnitOf, "t") == 0)
			{
				PricePerQuantity1.UnitPer = "t";
				// For example 400 $/ton becomes 400 × 2204.62 / 2000 ≈ 440.92 $/t.
				PricePerQuantity1.Price = PricePerQuantity1.Price * 2204.62 / 2000.0;
			}
			else if (string.Compare(PricePerQuantity1.UnitPer, "ton") == 0 & string.Compare(QuantityPerArea1.UnitOf, "t") != 0)
			{
				PricePerQuantity1.UnitPer = "lb";
				PricePerQuantity1.Price /= 2000.0;
			}

			if (string.Compare(PricePerQuantity1.UnitPer, "gal US") == 0 & string.Compare(QuantityPerArea1.UnitOf, "gal IMP") == 0)
			{
				PricePerQuantity1.UnitPer = "gal IMP";
				PricePerQuantity1.Price /= 0.8327;
			}

			if (string.Compare(PricePerQuantity1.UnitPer, "gal IMP") == 0 & string.Compare(QuantityPerArea1.UnitOf, "gal US") == 0)
			{
				PricePerQuantity1.UnitPer = "gal US";
				PricePerQuantity1.Price *= 0.8327;
			}

			// These steps run after the ton conversions, so a tonne or ton price already turned
			// into lb can reach gallon or litre rates.
			if (string.Compare(PricePerQuantity1.UnitPer, "lb") == 0 & string.Compare(QuantityPerArea1.UnitOf, "gal IMP") == 0)
			{
				PricePerQuantity1.UnitPer = "gal IMP";
				PricePerQuantity1.Price *= PricePerQuantity1.LbsPerImperialGallon;
			}
			if (string.Compare(PricePerQuantity1.UnitPer, "lb") == 0 & string.Compare(QuantityPerArea1.UnitOf, "gal US") == 0)
			{
				PricePerQuantity1.UnitPer = "gal US";
				PricePerQuantity1.Price = PricePerQuantity1.Price * PricePerQuantity1.LbsPerImperialGallon * 0.8327;
			}
			if (string.Compare(PricePerQuantity1.UnitPer, "lb") == 0 & string.Compare(QuantityPerArea1.UnitOf, "l", System.StringComparison.OrdinalIgnoreCase) == 0)
			{
				PricePerQuantity1.UnitPer = QuantityPerArea1.UnitOf;
				// Price per lb times lb per imperial gallon, divided by 4.54609 litres, gives
				// price per litre: 0.5 $/lb at 10 lb/gal ≈ 1.10 $/L. UnitPer copies the rate's
				// casing so the match below succeeds.
				PricePerQuantity1.Price = PricePerQuantity1.Price * PricePerQuantity1.LbsPerImperialGallon / 4.54609;
			}

			// If no conversion made the units identical, the result stays at 0.
			if (string.Compare(PricePerQuantity1.UnitPer, QuantityPerArea1.UnitOf) == 0)
			{
				bool DoAcreText = false;
				bool DoHectareText = false;

				switch (QuantityPerArea1.AreaUnit)
				{
					case "acres":
					case "ac":
					case "acre":
						DoAcreText = true;
						break;
					case "hectares":
					case "ha":
						DoHectareText = true;
						break;
				}

				if (DoAcreText)
				{
					retVal.Value = PricePerQuantity1.Price * QuantityPerArea1.Quantity;
				}
				if (DoHectareText)
				{
					// Per-hectare rates are divided by acres per hectare: 10 $/lb at 100 lb/ha
					// gives 1000 $/ha ≈ 404.69 $/ac. Other area unit spellings leave 0.
					retVal.Value = PricePerQuantity1.Price * QuantityPerArea1.Quantity / 2.4710538146717;
				}
			}
			return retVal;
		}

		public override string ToString()
		{
			return Price.ToString("0.00") + " $/" + UnitPer;
		}
	}
}
