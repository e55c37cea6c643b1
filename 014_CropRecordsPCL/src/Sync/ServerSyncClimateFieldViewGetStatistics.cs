/*
 * Request and result for reading CFV statistics; the request has no members, so it serializes as
 * {}.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_ClimateFieldView_GetStatistics_Request_V1
  {
  }

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_ClimateFieldView_GetStatistics_Result_V1
  {
    /// <summary>
    /// Tuple element names exist only at compile time, so Newtonsoft writes each entry as Item1,
    /// Item2 and Item3. The list has no initializer and starts as null.
    /// </summary>
    [JsonProperty]
    public List<(string Operation, string Key, double Value)> Statistics { get; set; }
    [JsonProperty]
    public bool Success { get; set; }
    [JsonProperty]
    public string ErrorMessage { get; set; } = "";
  }
}
