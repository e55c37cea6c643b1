/*
 * Defines rate-unit label constants and strips the per-area part from a rate unit, e.g. "bu/ha"
 * becomes "bushels".
 */
#region usings
#endregion

namespace CropRecordsClientDB
{
	public class RateUnitStrings
		{
			public const string Pounds = "lbs";
			public const string Kilograms = "kg";
			public const string Seeds = "seeds";
			public const string Bushels = "bushels";
		    public const string Tons = "tons";
		    public const string Tonnes = "tonnes";
            public const string Default = "Select a unit";

        public static string ParseUnit(string unit)
		{
			switch (unit)
			{
				case "lbs/acre":
				case "lbs/ha":
                    return Pounds;

				case "kgs/acre":
				case "kgs/ha":
                    // Kilogram rates return "kgs", not the Kilograms constant "kg".
                    return "kgs";

				case "seeds/acre":
				case "seeds/ha":
					return Seeds;
				case "bu/acre":
				case "bu/ha":
					return Bushels;
				// Any other text, including ton rates and null, is returned as given.
				default:
					return unit;
			}

		}
		}

  
}
