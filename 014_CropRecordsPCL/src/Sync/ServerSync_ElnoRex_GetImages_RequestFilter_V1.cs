/*
 * Filter for an image query whose defaults take the widest values the types allow: dates from
 * DateTime.MinValue to DateTime.MaxValue, start index 0, a count of Int64.MaxValue and empty lists
 * and strings.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;


[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_ElnoRex_GetImages_RequestFilter_V1
{
	/// <summary>
	/// A const is static, so Json.NET leaves it out of the serialized filter.
	/// </summary>
	public const string UnfilteredID = "532403a5-a42e-464d-b497-550c37f81318";

	[JsonProperty]
	public long ResultStartIndex { get; set; } = 0;
	[JsonProperty]
	public DateTime StartDate { get; set; } = DateTime.MinValue;
	[JsonProperty]
	public DateTime EndDate { get; set; } = DateTime.MaxValue;
	[JsonProperty]
	public bool IsAdministratorMode { get; set; } = false;

	[JsonProperty]
	public Guid FarmID { get; set; } = Guid.Empty;
	[JsonProperty]
	public List<Guid> FieldIDs { get; set; } = [];
	[JsonProperty]
	public List<string> ElnoRexNames { get; set; } = [];

	[JsonProperty]
	public string CropGroup { get; set; } = "";
	[JsonProperty]
	public string Crop { get; set; } = "";
	[JsonProperty]
	public string SwatZone { get; set; } = "";
	[JsonProperty]
	public bool IncludeJunkImages { get; set; } = false;
	[JsonProperty]
	public List<DateTime> OperationDates { get; set; } = [];
	[JsonProperty]
	public long ResultCount { get; set; } = Int64.MaxValue;
	/// <summary>
	/// Defaults to CropAndWeeds here, while the model-add request defaults its AiModelType to an
	/// empty string.
	/// </summary>
	[JsonProperty]
	public string AiModelType { get; set; } = "CropAndWeeds";
}
