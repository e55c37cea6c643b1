/*
 * Farm record from the server with OptIn JSON members. CompareTo orders farms by FarmName using
 * the current culture's string comparison, so sorting a list orders farms alphabetically.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync.GetFarmsForUser
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Farm_V2 : System.IComparable<Farm_V2>
    {
        [JsonProperty]
        public Guid FarmID { get; set; } = Guid.Empty;
        
        [JsonProperty]
        public string FarmName { get; set; } = "";
        
        [JsonProperty]
        public bool FarmContactExists { get; set; }

        public int CompareTo(Farm_V2 other)
        {
            return this.FarmName.CompareTo(other.FarmName);
        }
    }
}
