using ValueOf;

namespace CropRecordsPCL.WaterModel
{
	/// <summary>
	/// Container class for inrrigation method data.
	/// </summary>
	public class IrrigationMethod
	{
		/// <summary>
		/// Gets or sets the Irrigation Method Name.
		/// </summary>
		public string IrrigationMethodName { get; set; } = string.Empty;

		/// <summary>
		/// Gets or sets the Wetted Fraction Ground Cover.
		/// </summary>
		public double Value_fw { get; set; } = double.NaN;


		/// <summary>
		/// Initializes a new instance of the <see cref="IrrigationMethod" /> class.
		/// </summary>
		/// <param name="irrigationMethodName"></param>
		/// <param name="fw"></param>
		public IrrigationMethod(string irrigationMethodName, double fw)
		{
			IrrigationMethodName = irrigationMethodName;
			Value_fw = fw;
		}
	}

	/// <summary>
	/// Class that handles the loading of Irrigation Methods.
	/// </summary>
	public class IrrigationMethodLoader
	{
		private static List<IrrigationMethod>? _irrigationMethods;

		/// <summary>
		/// Gets an IrrigationMethod object based on a loaded set of Irrigation Methods.
		/// </summary>
		/// <param name="irrigationMethodName">A string containing the Irrigation Method to search for.</param>
		/// <returns>IrrigationMethod object with the data containing the Irrigation Method.</returns>
		public static IrrigationMethod GetIrrigationMethodByName(string irrigationMethodName)
		{
			if (_irrigationMethods == null)
			{
				_irrigationMethods = LoadIrrigationMethods();
			}

			// The comparison ignores case, so "trickle" finds "Trickle". A null name throws on
			// ToLower, and an unknown name returns null.
			return _irrigationMethods.FirstOrDefault(t => t.IrrigationMethodName.ToLower() == irrigationMethodName.ToLower());

		}

		/// <summary>
		/// Loads the table of Irrigation Methods from Allen et al FAO 56.
		/// </summary>
		/// <returns>An empty or filled List corresponding to the IrrigationMethod object.</returns>
		private static List<IrrigationMethod> LoadIrrigationMethods()
		{
			// Value_fw is the fraction of the surface wetted, from 0 to 1. Trickle at 0.35 wets
			// about a third of the ground, and sprinkler, basin and border wet all of it.
			var irrigationMethods = new List<IrrigationMethod>();

			// INVALID carries NaN, so any calculation that uses it yields NaN instead of a silent
			// default.
			var invalid = new IrrigationMethod("INVALID", double.NaN);
			var sprinkler = new IrrigationMethod("Sprinkler", 1);
			var basin = new IrrigationMethod("Basin", 1);
			var border = new IrrigationMethod("Border", 1);
			var furrowNarrowBed = new IrrigationMethod("Furrow, Narrow Bed", 0.8);
			var furrowWideBed = new IrrigationMethod("Furrow, Wide Bed", 0.5);
			var furrowAlternated = new IrrigationMethod("Furrow, Alternated", 0.4);
			var trickle = new IrrigationMethod("Trickle", 0.35);
			// Rainfed and Irrigated are treated as full wetting, the same as sprinkler.
			var rainfed = new IrrigationMethod("Rainfed", 1);
			var irrigated = new IrrigationMethod("Irrigated", 1);

			irrigationMethods.Add(invalid);
			irrigationMethods.Add(sprinkler);
			irrigationMethods.Add(basin);
			irrigationMethods.Add(border);
			irrigationMethods.Add(furrowNarrowBed);
			irrigationMethods.Add(furrowWideBed);
			irrigationMethods.Add(furrowAlternated);
			irrigationMethods.Add(trickle);
			irrigationMethods.Add(rainfed);
			irrigationMethods.Add(irrigated);

			return irrigationMethods;
		}

	}

}
