/*
 * Defines two JSON shapes for observation details, one for crop health and one for disease. They
 * share one layout apart from their key and name properties. Each records a parent
 * WeedObservationID, a creation time, and free-text Severity and Distribution. Only [JsonProperty]
 * members are serialized, and RowID aliases the class's own key.
 */
using Newtonsoft.Json;
using System;
namespace CropRecordsPCL.Sync
{
    #region "Obj_CropHealthObservationDetail_V1"
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropHealthObservationDetail_V1 : ISyncObject
    {
        public Guid RowID { get { return this.CropHealthObservationDetailID; } set { this.CropHealthObservationDetailID = value; } }
        [JsonProperty()]
        public Guid CropHealthObservationDetailID { get; set; }
        /// <summary>
        /// Both detail classes use the name WeedObservationID for their parent link, so code that
        /// matches details to an observation reads the same property on either type.
        /// </summary>
        [JsonProperty()]
        public Guid WeedObservationID { get; set; }
        [JsonProperty()]
        public DateTime DateCreated { get; set; }
        /// <summary>
        /// Severity and Distribution are plain strings that default to "". No scale or set of
        /// allowed values is enforced here.
        /// </summary>
        [JsonProperty()]
        public string Severity { get; set; }
        [JsonProperty()]
        public string Distribution { get; set; }
        [JsonProperty()]
        public String CropHealthName { get; set; }
        public Obj_CropHealthObservationDetail_V1()
        {
            this.CropHealthObservationDetailID = Guid.Empty;
            this.WeedObservationID = Guid.Empty;
            this.DateCreated = DateTime.UtcNow;
            this.Severity = "";
            this.CropHealthName = "";
            this.Distribution = "";
        }
    }
    #endregion "Obj_CropHealthObservationDetail_V1"
    #region "Obj_DiseaseObservationDetail_V1"
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_DiseaseObservationDetail_V1 : ISyncObject
    {
        public Guid RowID { get { return this.DiseaseObservationDetailID; } set { this.DiseaseObservationDetailID = value; } }
        [JsonProperty()]
        public Guid DiseaseObservationDetailID { get; set; }
        [JsonProperty()]
        public Guid WeedObservationID { get; set; }
        [JsonProperty()]
        public DateTime DateCreated { get; set; }
        [JsonProperty()]
        public string Severity { get; set; }
        [JsonProperty()]
        public string Distribution { get; set; }
        [JsonProperty()]
        public String DiseaseName { get; set; }
        public Obj_DiseaseObservationDetail_V1()
        {
            this.DiseaseObservationDetailID = Guid.Empty;
            this.WeedObservationID = Guid.Empty;
            this.DateCreated = DateTime.UtcNow;
            this.Severity = "";
            this.DiseaseName = "";
            this.Distribution = "";
        }
    }
    #endregion "Obj_DiseaseObservationDetail_V1"
}
