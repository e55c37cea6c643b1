/*
 * One image record from the image query, combining capture time, position, farm and field links,
 * crop data and image dimensions.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;


[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_ElnoRex_Image_Result_V1
{
	[JsonProperty]
	public Guid ElnoRexImageID { get; set; } = Guid.Empty;
	[JsonProperty]
	public string ImagePath { get; set; } = "";
	[JsonProperty]
	public string ElnoRexName { get; set; } = "";
	[JsonProperty]
	public string SystemTimeRaw { get; set; } = "";
	/// <summary>
	/// This default is computed when the object is built, so a record deserialized without this key
	/// carries its construction time in UTC ticks, where 10,000,000 ticks make one second.
	/// </summary>
	[JsonProperty]
	public long SystemTimeTicks { get; set; } = DateTime.UtcNow.Ticks;
	/// <summary>
	/// Zero latitude and longitude form a real point, not a missing-value marker.
	/// </summary>
	[JsonProperty]
	public double Latitude { get; set; } = 0;
	[JsonProperty]
	public double Longitude { get; set; } = 0;
	[JsonProperty]
	public double GPSAccuracy { get; set; } = 0;
	[JsonProperty]
	public bool HighResolution { get; set; } = false;
	/// <summary>
	/// Stored as an int, so the largest size it can hold is 2,147,483,647.
	/// </summary>
	[JsonProperty]
	public int FileSize { get; set; } = 0;
	[JsonProperty]
	public long LocalTimeTicks { get; set; } = 0;
	[JsonProperty]
	public Guid FarmID { get; set; } = Guid.Empty;
	[JsonProperty]
	public Guid FieldID { get; set; } = Guid.Empty;
	[JsonProperty]
	public Guid CropPlantingID { get; set; } = Guid.Empty;
	[JsonProperty]
	public string SwatZone { get; set; } = "";
	[JsonProperty]
	public string Crop { get; set; } = "";
	[JsonProperty]
	public string CropGroup { get; set; } = "";
	[JsonProperty]
	public int ImageSpacing { get; set; } = 0;
	[JsonProperty]
	public int ImageWidth { get; set; } = 0;
	[JsonProperty]
	public int ImageHeight { get; set; } = 0;
	[JsonProperty]
	public bool JunkImage { get; set; } = false;
	[JsonProperty]
	public string BucketName { get; set; } = "";
	[JsonProperty]
	public string ExtraJSON { get; set; } = "";
}
