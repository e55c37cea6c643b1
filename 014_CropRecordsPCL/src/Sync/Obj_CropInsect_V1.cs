/*
 * Holds one insect recorded for a crop, linked through CropID, as an opt-in JSON sync row whose
 * RowID mirrors CropInsectID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#nullable disable
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropInsect_V1 : ISyncObject
    {
        public Guid RowID
        {
            get => CropInsectID;
            set => CropInsectID = value;
        }

        [JsonProperty] public Guid CropInsectID { get; set; }
        [JsonProperty] public string InsectName { get; set; }
        [JsonProperty] public Guid CropID { get; set; }
        [JsonProperty] public bool Obsolete { get; set; }

        /// <summary>
        /// Sets non-null defaults, so a partial JSON row leaves InsectName empty, not null.
        /// </summary>
        public Obj_CropInsect_V1()
        {
            CropInsectID = Guid.Empty;
            InsectName = "";
            CropID = Guid.Empty;
            Obsolete = false;
        }
    }
#nullable disable
}
