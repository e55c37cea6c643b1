/*
 * Newtonsoft.Json targets for a machine's general information record. The root class gathers text
 * fields, numeric ids, a GUID and nested objects. One small name-and-id class is reused for
 * category, make, model, detail machine code, equipment make and the entries of machine
 * categories. Links here parse "uri" into System.Uri, and several optional members use
 * NullValueHandling.Ignore, so a JSON null for them is skipped and leaves the property unset.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONResponseJDMachineMonitoringGeneralInformation
    {
        [JsonProperty("@type")]
        public string? Type { get; set; }
        [JsonProperty("visualizationCategory")]
        public string? VisualizationCategory { get; set; }
        [JsonProperty("machineCategories")]
        public JsonResponseJdMachineMonitoringGeneralInformationMachineCategories MachineCategories { get; set; }
        [JsonProperty("rdaValidationResult")]
        public JsonResponseJdMachineMonitoringGeneralInformationRdaValidationResult RdaValidationResult { get; set; }
        [JsonProperty("category")]
        public JsonResponseJdMachineMonitoringGeneralInformationCategory Category { get; set; }
        /// <summary>
        /// Make, model and detail machine code reuse the category shape, so each may carry a name,
        /// id, type, certified flag and links.
        /// </summary>
        [JsonProperty("make")]
        public JsonResponseJdMachineMonitoringGeneralInformationCategory Make { get; set; }
        [JsonProperty("model")]
        public JsonResponseJdMachineMonitoringGeneralInformationCategory Model { get; set; }
        [JsonProperty("detailMachineCode")]
        public JsonResponseJdMachineMonitoringGeneralInformationCategory DetailMachineCode { get; set; }
        [JsonProperty("productKey")]
        public long ProductKey { get; set; }
        [JsonProperty("engineSerialNumber")]
        public string? EngineSerialNumber { get; set; }
        [JsonProperty("telematicsState")]
        public string? TelematicsState { get; set; }
        /// <summary>
        /// Elements are typed as object, so each array item is kept as Newtonsoft.Json produces it
        /// for an untyped target: a JSON token for an object or array, a primitive otherwise.
        /// </summary>
        [JsonProperty("capabilities")]
        public object[] Capabilities { get; set; }
        /// <summary>
        /// Terminals and displays share one shape, whose otherAttributes keeps no members.
        /// </summary>
        [JsonProperty("terminals")]
        public JsonResponseJdMachineMonitoringGeneralInformationDisplays Terminals { get; set; }
        [JsonProperty("displays")]
        public JsonResponseJdMachineMonitoringGeneralInformationDisplays Displays { get; set; }
        /// <summary>
        /// Bound to the upper-case key "GUID"; text that does not parse as a GUID fails
        /// deserialization.
        /// </summary>
        [JsonProperty("GUID")]
        public Guid Guid { get; set; }
        [JsonProperty("modelYear")]
        public long ModelYear { get; set; }
        /// <summary>
        /// A numeric id, separate from the Guid above.
        /// </summary>
        [JsonProperty("id")]
        public long Id { get; set; }
        [JsonProperty("vin")]
        public string? Vin { get; set; }
        [JsonProperty("name")]
        public string? Name { get; set; }
        [JsonProperty("equipmentMake")]
        public JsonResponseJdMachineMonitoringGeneralInformationCategory EquipmentMake { get; set; }
        [JsonProperty("equipmentType")]
        public JsonResponseJdMachineMonitoringGeneralInformationEquipmentType EquipmentType { get; set; }
        [JsonProperty("equipmentApexType")]
        public JsonResponseJdMachineMonitoringGeneralInformationEquipmentApexType EquipmentApexType { get; set; }
        [JsonProperty("equipmentModel")]
        public JsonResponseJdMachineMonitoringGeneralInformationEquipmentModel EquipmentModel { get; set; }
        [JsonProperty("links")]
        public JsonResponseJdMachineMonitoringGeneralInformationLink[] Links { get; set; }
    }


    /// <summary>
    /// Shared name-and-id shape. Every member after name is nullable and is skipped when its JSON
    /// value is null.
    /// </summary>
    public class JsonResponseJdMachineMonitoringGeneralInformationCategory    
    {
        [JsonProperty("@type")]
        public string? Type { get; set; }
        [JsonProperty("name")]
        public string? Name { get; set; }
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public long? Id { get; set; }
        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string? CategoryType { get; set; }
        [JsonProperty("certified", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Certified { get; set; }
        [JsonProperty("links", NullValueHandling = NullValueHandling.Ignore)]
        public JsonResponseJdMachineMonitoringGeneralInformationLink[] Links { get; set; }
    }

    public class JsonResponseJdMachineMonitoringGeneralInformationLink
    {
        [JsonProperty("@type")]
        public string? Type { get; set; }
        [JsonProperty("rel")]
        public string? Rel { get; set; }
        /// <summary>
        /// Parsed into System.Uri, whereas JSONResponseLink keeps its uri as a string.
        /// </summary>
        [JsonProperty("uri")]
        public Uri? Uri { get; set; }
    }

    public class JsonResponseJdMachineMonitoringGeneralInformationDisplays
    {
        [JsonProperty("@type")]
        public string? Type { get; set; }
        [JsonProperty("otherAttributes")]
        public JsonResponseJdMachineMonitoringGeneralInformationOtherAttributes OtherAttributes { get; set; }
    }

    /// <summary>
    /// With no members, the contents of an "otherAttributes" object are dropped; only whether it
    /// was present (non-null) remains.
    /// </summary>
    public class JsonResponseJdMachineMonitoringGeneralInformationOtherAttributes
    {
    }

    public class JsonResponseJdMachineMonitoringGeneralInformationEquipmentApexType
    {
        [JsonProperty("@type")]
        public string? Type { get; set; }
        [JsonProperty("name")]
        public string? Name { get; set; }
        [JsonProperty("GUID")]
        public Guid Guid { get; set; }
        [JsonProperty("category")]
        public string? Category { get; set; }
        [JsonProperty("id")]
        public long Id { get; set; }
    }

    public class JsonResponseJdMachineMonitoringGeneralInformationEquipmentModel
    {
        [JsonProperty("@type")]
        public string? Type { get; set; }
        [JsonProperty("name")]
        public string? Name { get; set; }
        [JsonProperty("GUID")]
        public Guid Guid { get; set; }
        /// <summary>
        /// A plain bool here, so a missing "certified" reads as false, unlike the bool? in the
        /// category class.
        /// </summary>
        [JsonProperty("certified")]
        public bool Certified { get; set; }
        [JsonProperty("classification")]
        public string? Classification { get; set; }
        [JsonProperty("id")]
        public long Id { get; set; }
    }

    public class JsonResponseJdMachineMonitoringGeneralInformationEquipmentType
    {
        [JsonProperty("@type")]
        public string? Type { get; set; }
        [JsonProperty("name")]
        public string? Name { get; set; }
        [JsonProperty("GUID")]
        public Guid Guid { get; set; }
        [JsonProperty("category")]
        public string? Category { get; set; }
        [JsonProperty("certified")]
        public bool Certified { get; set; }
        [JsonProperty("marketSegment")]
        public string? MarketSegment { get; set; }
        [JsonProperty("id")]
        public long Id { get; set; }
    }

    public class JsonResponseJdMachineMonitoringGeneralInformationMachineCategories
    {
        [JsonProperty("@type")]
        public string? Type { get; set; }
        /// <summary>
        /// The inner "machineCategories" array, nested under a key of the same name.
        /// </summary>
        [JsonProperty("machineCategories")]
        public JsonResponseJdMachineMonitoringGeneralInformationCategory[] MachineCategoriesMachineCategories { get; set; }
        [JsonProperty("otherAttributes")]
        public JsonResponseJdMachineMonitoringGeneralInformationOtherAttributes OtherAttributes { get; set; }
    }


    public class JsonResponseJdMachineMonitoringGeneralInformationRdaValidationResult
    {
        [JsonProperty("@type")]
        public string? Type { get; set; }
        /// <summary>
        /// A missing "success" reads as false.
        /// </summary>
        [JsonProperty("success")]
        public bool Success { get; set; }
        [JsonProperty("links")]
        public Object? Links { get; set; }
    }

}
