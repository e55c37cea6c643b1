/*
 * Defines area units as subclasses that each fill in display and database names and a default
 * weight unit, parses unit text into one of them, and compares units by name. Hectares and square
 * metres default to kilograms, while acres, square feet and the unknown unit keep pounds.
 */
namespace CropRecordsPCL
{
	public abstract class AreaUOM : System.IEquatable<AreaUOM>
	{
		public static AreaUOM LoadFromString(string areaUnit)
		{

			// Matching is exact and case-sensitive: "HA" or "sq ft" fall to the unknown unit, an
			// empty string yields acres, and a null string reaches the default case.
			switch (areaUnit)
			{
				case "ac":
				case "acre":
				case "Acre":
				case "acres":
				case "Acres":
				case "":
					return new AreaUOMAcre();
				case "ha":
				case "hectare":
				case "Hectare":
				case "hectares":
				case "Hectares":
					return new AreaUOMHectare();
				case "m2":
					return new AreaUOMM2();
				case "ft2":
					return new AreaUOMft2();
				default:
					return new AreaUOMUnknown();

			}
		}

		public static AreaUOM DefaultForMetric()
		{
			return new AreaUOMHectare();
		}

		public static AreaUOM DefaultForImperial()
		{
			return new AreaUOMAcre();
		}

		public string AreaUnitName { get; protected set; } = "Unknown";
		public string AreaUnitDatabase { get; protected set; } = "Unknown";
		public string AreaUnitHeading { get; protected set; } = "Unknown";
		public string AreaUnitHeadingShort { get; protected set; } = "uk";
		public string AreaUnitAbbrev { get; protected set; } = "abbrev";
		public WeightUnit DefaultWeightUnit { get; protected set; } = new Lbs();

		protected AreaUOM()
		{
		}

		/// <summary>
		/// Two units are equal when their names match, whatever their runtime type.
		/// </summary>
		public bool Equals(AreaUOM other)
		{
			if (other is null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			return AreaUnitName == other.AreaUnitName;
		}

		public override bool Equals(object obj)
		{
			if (obj is null)
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			// Unlike the typed overload, this one also requires the same runtime type before
			// comparing names.
			if (obj.GetType() != this.GetType())
			{
				return false;
			}

			return Equals((AreaUOM)obj);
		}

		/// <summary>
		/// Both operators use the name-based typed Equals, so a == b holds for any two instances
		/// with the same unit name.
		/// </summary>
		public static bool operator ==(AreaUOM lhs, AreaUOM rhs) => lhs.Equals(rhs);

		public static bool operator !=(AreaUOM lhs, AreaUOM rhs) => !lhs.Equals(rhs);

		/// <summary>
		/// Hashing the same name that Equals compares keeps equal units in the same dictionary
		/// bucket.
		/// </summary>
		public override int GetHashCode()
		{
			if (AreaUnitName == null)
			{
				return 0;
			}
			return AreaUnitName.GetHashCode();
		}
	}

	/// <summary>
	/// Keeps every base default, so all unknown instances share the name "Unknown" and compare
	/// equal.
	/// </summary>
	public class AreaUOMUnknown : AreaUOM
	{
		public AreaUOMUnknown()
		{
		}
	}

	public class AreaUOMAcre : AreaUOM
	{
		public AreaUOMAcre()
		{
			this.AreaUnitName = "Acres";
			this.AreaUnitDatabase = "acres";
			this.AreaUnitHeading = "Acres";
			this.AreaUnitHeadingShort = "Acres";
			this.AreaUnitAbbrev = "ac";
		}
	}

	public class AreaUOMHectare : AreaUOM
	{
		public AreaUOMHectare()
		{
			this.AreaUnitName = "Hectares";
			this.AreaUnitDatabase = "hectares";
			this.AreaUnitHeading = "Hectares";
			this.AreaUnitHeadingShort = "ha";
			this.AreaUnitAbbrev = "ha";
			this.DefaultWeightUnit = new Kilograms();
		}
	}

	public class AreaUOMM2 : AreaUOM
	{
		public AreaUOMM2()
		{
			this.AreaUnitName = "m2";
			this.AreaUnitDatabase = "m2";
			this.AreaUnitHeading = "m2";
			this.AreaUnitHeadingShort = "m2";
			this.AreaUnitAbbrev = "m2";
			this.DefaultWeightUnit = new Kilograms();
		}
	}

	public class AreaUOMft2 : AreaUOM
	{
		public AreaUOMft2()
		{
			this.AreaUnitName = "ft2";
			this.AreaUnitDatabase = "ft2";
			this.AreaUnitHeading = "ft2";
			this.AreaUnitHeadingShort = "ft2";
			this.AreaUnitAbbrev = "ft2";
		}
	}
}
