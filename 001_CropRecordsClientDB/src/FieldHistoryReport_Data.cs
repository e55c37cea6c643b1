
/*
 * Holds two crop strings for a field history report as version-tagged data that is turned to and
 * from JSON with Newtonsoft.Json. FromJson returns null instead of throwing.
 */
namespace CropRecordsClientDB
{
	/// <summary>
	/// OptIn writes only Crop and LastCrop, so ReportDataVersion is left out of the JSON; a new
	/// object gives {"Crop":"","LastCrop":""}. After FromJson, ReportDataVersion holds the
	/// constructor's value.
	/// </summary>
	[Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
	public class FieldHistoryReport_Data_V1 : IFieldHistoryReport_Data
	{
		#region serialized variables
		public string ReportDataVersion { get; set; }

		[Newtonsoft.Json.JsonProperty]
		public string Crop { get; set; }

		[Newtonsoft.Json.JsonProperty]
		public string LastCrop { get; set; }

		#endregion

		#region functions
		public FieldHistoryReport_Data_V1()
		{
			ReportDataVersion = "1.0.0.0";

			Crop = "";
			LastCrop = "";
		}

		public string ToJson()
		{
			return Newtonsoft.Json.JsonConvert.SerializeObject(this);
		}


		#endregion
	}

	public static class FieldHistoryReport_Data_V1_Manager
	{

		public static FieldHistoryReport_Data_V1 FromJson(string Json)
		{
			FieldHistoryReport_Data_V1 data = null;
			try
			{
				// Any exception, including one from malformed JSON, gives null.
				data = Newtonsoft.Json.JsonConvert.DeserializeObject<FieldHistoryReport_Data_V1>(Json);
			}
			catch
			{
				data = null;
			}
			return data;
		}

	}
}
