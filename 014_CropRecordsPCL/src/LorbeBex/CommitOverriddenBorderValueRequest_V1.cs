/*
 * Request body pairing a new border offset in feet, Double.MinValue until set, with the points it
 * applies to.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.LorbeBex;

public class CommitOverriddenBorderValueRequest_V1
{
    [JsonProperty(PropertyName = "NewBorderOffsetRequested__feet")]
    public double NewBorderOffsetRequested__feet { get; set; } = Double.MinValue;

    [JsonProperty(PropertyName = "Points")]
    public List<LorbebexFieldPoint> Points { get; set; } = new();
}
