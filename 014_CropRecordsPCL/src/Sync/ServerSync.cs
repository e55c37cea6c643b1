/*
 * Defines the JSON shapes exchanged with the server for the sync calls in this namespace. One
 * group is a configuration tree of organizations, farms and fields. The other is a set of
 * request/result pairs for farms, fields, machines, field boundaries, field operations and their
 * measurement types, map layer summaries, map layers and a login URL. Each request carries
 * CompanyID plus external identifiers, and its result repeats those keys, adds ErrorMessage,
 * usually a Success flag, and a list of item objects. Nearly every class opts in to Json.NET
 * serialization, so only members marked JsonProperty are read or written, and their JSON key names
 * are the member names. Defaults of empty strings, Guid.Empty and pre-built lists mean a key
 * missing from the JSON leaves a non-null value in place.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// Root of the configuration tree. The JDOrg members describe the external organization,
    /// CompanyID and CompanyName the company it is linked to, and the two lists hold the farms
    /// below it. JDMember and Active are plain bools, so a JSON body that omits them reads as
    /// false.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetConfiguration_Organization_Result_V1
    {
        [JsonProperty()] public bool JDMember { get; set; }
        [JsonProperty()] public bool Active { get; set; }
        [JsonProperty()] public string JDOrgID { get; set; } = "";
        [JsonProperty()] public string JDOrgName { get; set; } = "";
        [JsonProperty()] public string JDOrgType { get; set; } = "";
        [JsonProperty()] public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty()] public string CompanyName { get; set; } = "";
        /// <summary>
        /// Farms and CRFarms are public fields, not properties, and OptIn still serializes them
        /// because they carry JsonProperty. Json.NET's default object creation handling fills the
        /// pre-built list in place when deserializing, so a missing key leaves it empty, while an
        /// explicit JSON null replaces it with null.
        /// </summary>
        [JsonProperty()] public List<ServerSync_JohnDeere_GetConfiguration_Farm_Result_V1> Farms = new List<ServerSync_JohnDeere_GetConfiguration_Farm_Result_V1>();
        /// <summary>
        /// Entries here hold only a FarmID Guid and FarmName, with none of the JDFarm identifiers
        /// that entries of Farms carry.
        /// </summary>
        [JsonProperty()] public List<ServerSync_JohnDeere_GetConfiguration_CropRecordsFarm_Result_V1> CRFarms = new List<ServerSync_JohnDeere_GetConfiguration_CropRecordsFarm_Result_V1>();
    }
    /// <summary>
    /// One farm under an organization, pairing the external JDFarmID and JDFarmName with a FarmID
    /// Guid and FarmName. JDOrgID repeats the parent's key, so a farm record can be tied to its
    /// organization on its own. Fields and CRFields repeat the Farms/CRFarms split one level down.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetConfiguration_Farm_Result_V1
    {
        [JsonProperty()] public bool Active { get; set; }
        [JsonProperty()] public string JDOrgID { get; set; } = "";
        [JsonProperty()] public string JDFarmID { get; set; } = "";
        [JsonProperty()] public string JDFarmName { get; set; } = "";
        [JsonProperty()] public Guid FarmID { get; set; } = Guid.Empty;
        [JsonProperty()] public string FarmName { get; set; } = "";
        [JsonProperty()] public List<ServerSync_JohnDeere_GetConfiguration_Field_Result_V1> Fields = new List<ServerSync_JohnDeere_GetConfiguration_Field_Result_V1>();
        [JsonProperty()] public List<ServerSync_JohnDeere_GetConfiguration_CropRecordsField_Result_V1> CRFields = new List<ServerSync_JohnDeere_GetConfiguration_CropRecordsField_Result_V1>();
    }
    /// <summary>
    /// Leaf of the configuration tree: an external field (JDFieldID, JDFieldName) with its parent
    /// keys JDOrgID and JDFarmID, and the FieldID Guid and FieldName it is paired with. If the JSON
    /// has no FieldID key, Guid.Empty stays in place.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetConfiguration_Field_Result_V1
    {
        [JsonProperty()] public bool Active { get; set; }
        [JsonProperty()] public string JDOrgID { get; set; } = "";
        [JsonProperty()] public string JDFarmID { get; set; } = "";
        [JsonProperty()] public string JDFieldID { get; set; } = "";
        [JsonProperty()] public string JDFieldName { get; set; } = "";
        [JsonProperty()] public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty()] public string FieldName { get; set; } = "";
    }
    /// <summary>
    /// Element type of CRFields: just the Guid and name, with no external keys.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetConfiguration_CropRecordsField_Result_V1
    {
        [JsonProperty()] public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty()] public string FieldName { get; set; } = "";
    }
    /// <summary>
    /// Unlike its neighbours, this class has no JsonObject(OptIn), so Json.NET serializes it
    /// opt-out and writes any public member. Both members carry JsonProperty, so the JSON is the
    /// same either way. A public member added here later would still be serialized without the
    /// attribute.
    /// </summary>
    public class ServerSync_JohnDeere_GetConfiguration_CropRecordsCompany_Result_V1
    {
        [JsonProperty()] public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty()] public string CompanyName { get; set; } = "";
    }
    /// <summary>
    /// Element type of CRFarms; also without OptIn, so every public member is serialized whether or
    /// not it is marked.
    /// </summary>
    public class ServerSync_JohnDeere_GetConfiguration_CropRecordsFarm_Result_V1
    {
        [JsonProperty()] public Guid FarmID { get; set; } = Guid.Empty;
        [JsonProperty()] public string FarmName { get; set; } = "";
    }

    /// <summary>
    /// Asks for the farms of one external organization, named by JDOrgID, on behalf of CompanyID.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetFarms_Request_V1
    {
        [JsonProperty()] public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty()] public string JDOrgID { get; set; } = "";
    }
    /// <summary>
    /// Success is a plain bool, so a body that omits it reads as failure. ErrorMessage defaults to
    /// "", so a success carries an empty message rather than null.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetFarms_Result_V1
    {
        [JsonProperty()] public bool Success { get; set; }
        [JsonProperty()] public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty()] public string JDOrgID { get; set; } = "";
        [JsonProperty()] public string ErrorMessage { get; set; } = "";
        [JsonProperty()] public List<ServerSync_JohnDeere_GetFarms_Farm_Result_V1> Farms { get; set; } = new List<ServerSync_JohnDeere_GetFarms_Farm_Result_V1>();
    }
    /// <summary>
    /// One farm of the organization. FarmID is the linked Guid and stays Guid.Empty when the JSON
    /// omits it.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetFarms_Farm_Result_V1
    {
        [JsonProperty()] public string JDFarmID { get; set; } = "";
        [JsonProperty()] public string JDFarmName { get; set; } = "";
        [JsonProperty()] public Guid FarmID { get; set; } = Guid.Empty;
    }

    /// <summary>
    /// These calls name their keys OrgID and FieldID, not JDOrgID and JDFieldID as the farm and
    /// field calls do. Because JSON key names are the member names, the two spellings are not
    /// interchangeable on the wire.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetFieldBoundaries_Request_V1
    {
        [JsonProperty()] public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty()] public string OrgID { get; set; } = "";
        [JsonProperty()] public string FieldID { get; set; } = "";
    }
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetFieldBoundaries_Result_V1
    {
        [JsonProperty()] public bool Success { get; set; }
        [JsonProperty()] public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty()] public string OrgID { get; set; } = "";
        [JsonProperty()] public string FieldID { get; set; } = "";
        [JsonProperty()] public string ErrorMessage { get; set; } = "";
        /// <summary>
        /// The element type is named after field operations but carries boundaries; its members are
        /// BoundaryID, BoundaryName and BoundaryWKT.
        /// </summary>
        [JsonProperty()] public List<ServerSync_JohnDeere_GetFieldOperations_FieldBoundary_Result_V1> FieldBoundaries { get; set; } = new List<ServerSync_JohnDeere_GetFieldOperations_FieldBoundary_Result_V1>();
    }
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetFieldOperations_FieldBoundary_Result_V1
    {
        [JsonProperty()] public string BoundaryID { get; set; } = "";
        [JsonProperty()] public string BoundaryName { get; set; } = "";
        /// <summary>
        /// The geometry arrives as a plain string and is passed through unparsed by these classes.
        /// </summary>
        [JsonProperty()] public string BoundaryWKT { get; set; } = "";
    }

    /// <summary>
    /// Keyed by OperationID within OrgID, not by field, unlike the boundary and operation-list
    /// calls.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetFieldOperationMeasurementTypes_Request_V1
    {
        [JsonProperty()] public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty()] public string OrgID { get; set; } = "";
        [JsonProperty()] public string OperationID { get; set; } = "";
    }
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetFieldOperationMeasurementTypes_Result_V1
    {
        [JsonProperty()] public bool Success { get; set; }
        [JsonProperty()] public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty()] public string OrgID { get; set; } = "";
        [JsonProperty()] public string OperationID { get; set; } = "";
        [JsonProperty()] public string ErrorMessage { get; set; } = "";
        [JsonProperty()] public List<ServerSync_JohnDeere_GetFieldOperationMeasurementTypes_MeasurementType_Result_V1> MeasurementTypes { get; set; } = new List<ServerSync_JohnDeere_GetFieldOperationMeasurementTypes_MeasurementType_Result_V1>();
    }
    /// <summary>
    /// One measurement reported for an operation, named by MeasurementName and grouped by
    /// MeasurementCategory, with a set of value/unit pairs and per-variety and per-product totals.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetFieldOperationMeasurementTypes_MeasurementType_Result_V1
    {
        [JsonProperty()] public string MeasurementName { get; set; } = "";
        [JsonProperty()] public string MeasurementCategory { get; set; } = "";
        /// <summary>
        /// Each value/unit member starts as a fresh instance, so reading Area, Yield or any sibling
        /// never meets null unless the JSON sends null for that key explicitly.
        /// </summary>
        [JsonProperty()] public ServerSync_JohnDeere_ValueWithUnit Area { get; set; } = new ServerSync_JohnDeere_ValueWithUnit();
        [JsonProperty()] public ServerSync_JohnDeere_ValueWithUnit AverageDepth { get; set; } = new ServerSync_JohnDeere_ValueWithUnit();
        [JsonProperty()] public ServerSync_JohnDeere_ValueWithUnit AverageSpeed { get; set; } = new ServerSync_JohnDeere_ValueWithUnit();
        [JsonProperty()] public ServerSync_JohnDeere_ValueWithUnit TotalMaterial { get; set; } = new ServerSync_JohnDeere_ValueWithUnit();
        [JsonProperty()] public ServerSync_JohnDeere_ValueWithUnit AverageMaterial { get; set; } = new ServerSync_JohnDeere_ValueWithUnit();
        [JsonProperty()] public ServerSync_JohnDeere_ValueWithUnit Yield { get; set; } = new ServerSync_JohnDeere_ValueWithUnit();
        [JsonProperty()] public ServerSync_JohnDeere_ValueWithUnit AverageYield { get; set; } = new ServerSync_JohnDeere_ValueWithUnit();
        [JsonProperty()] public ServerSync_JohnDeere_ValueWithUnit AverageMoisture { get; set; } = new ServerSync_JohnDeere_ValueWithUnit();
        [JsonProperty()] public ServerSync_JohnDeere_ValueWithUnit WetMass { get; set; } = new ServerSync_JohnDeere_ValueWithUnit();
        [JsonProperty()] public ServerSync_JohnDeere_ValueWithUnit AverageWetMass { get; set; } = new ServerSync_JohnDeere_ValueWithUnit();
        /// <summary>
        /// Both total lists start empty and stay empty when the JSON omits them.
        /// </summary>
        [JsonProperty()] public List<ServerSync_JohnDeere_VarietyTotal> VarietyTotals { get; set; } = new List<ServerSync_JohnDeere_VarietyTotal>();
        [JsonProperty()] public List<ServerSync_JohnDeere_ProductTotal> ProductTotals { get; set; } = new List<ServerSync_JohnDeere_ProductTotal>();
    }

    /// <summary>
    /// Lists the operations recorded on one field, keyed by OrgID and FieldID.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetFieldOperations_Request_V1
    {
        [JsonProperty()] public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty()] public string OrgID { get; set; } = "";
        [JsonProperty()] public string FieldID { get; set; } = "";
    }
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetFieldOperations_Result_V1
    {
        [JsonProperty()] public bool Success { get; set; }
        [JsonProperty()] public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty()] public string OrgID { get; set; } = "";
        [JsonProperty()] public string FieldID { get; set; } = "";
        [JsonProperty()] public string ErrorMessage { get; set; } = "";
        [JsonProperty()] public List<ServerSync_JohnDeere_GetFieldOperations_FieldOperation_Result_V1> FieldOperations { get; set; } = new List<ServerSync_JohnDeere_GetFieldOperations_FieldOperation_Result_V1>();
    }
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetFieldOperations_FieldOperation_Result_V1
    {
        [JsonProperty()] public string FieldOperationID { get; set; } = "";
        /// <summary>
        /// FieldOperationType, AdaptMachineType and CropSeason are all strings, so the season is
        /// not a number and needs an explicit parse before any arithmetic.
        /// </summary>
        [JsonProperty()] public string FieldOperationType { get; set; } = "";
        [JsonProperty()] public string AdaptMachineType { get; set; } = "";
        [JsonProperty()] public string CropSeason { get; set; } = "";
        /// <summary>
        /// ModifiedTime and StartDate default to DateTime.MinValue and EndDate to
        /// DateTime.MaxValue. An operation whose JSON lacks all three therefore spans the whole
        /// DateTime range, and code comparing these dates must treat the extremes as unset rather
        /// than as real times.
        /// </summary>
        [JsonProperty()] public DateTime ModifiedTime { get; set; } = DateTime.MinValue;
        [JsonProperty()] public DateTime StartDate { get; set; } = DateTime.MinValue;
        [JsonProperty()] public DateTime EndDate { get; set; } = DateTime.MaxValue;
    }

    /// <summary>
    /// A farm is named by both JDOrgID and JDFarmID here; the farm id alone is not sent without its
    /// organization.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetFields_Request_V1
    {
        [JsonProperty()] public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty()] public string JDOrgID { get; set; } = "";
        [JsonProperty()] public string JDFarmID { get; set; } = "";
    }
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetFields_Result_V1
    {
        [JsonProperty()] public bool Success { get; set; }
        [JsonProperty()] public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty()] public string JDOrgID { get; set; } = "";
        [JsonProperty()] public string JDFarmID { get; set; } = "";
        [JsonProperty()] public string ErrorMessage { get; set; } = "";
        [JsonProperty()] public List<ServerSync_JohnDeere_GetFields_Field_Result_V1> Fields { get; set; } = new List<ServerSync_JohnDeere_GetFields_Field_Result_V1>();
    }
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetFields_Field_Result_V1
    {
        [JsonProperty()] public string JDFieldID { get; set; } = "";
        [JsonProperty()] public string JDFieldName { get; set; } = "";
        /// <summary>
        /// Archived defaults to false, so a field whose JSON omits the flag counts as not archived.
        /// </summary>
        [JsonProperty()] public bool Archived { get; set; } = false;
    }

    /// <summary>
    /// Only the company is sent; no external identifier is needed to ask for the login URL.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetLoginURL_Request_V1
    {
        [JsonProperty()] public Guid CompanyID { get; set; } = Guid.Empty;
    }
    /// <summary>
    /// The only result class in the file without a Success flag. It carries just LoginURL and
    /// ErrorMessage, both "" by default, so an omitted URL arrives as an empty string rather than
    /// null.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetLoginURL_Result_V1
    {
        [JsonProperty()] public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty()] public string LoginURL { get; set; } = "";
        [JsonProperty()] public string ErrorMessage { get; set; } = "";
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetMachines_Request_V1
    {
        [JsonProperty()] public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty()] public string JDOrgID { get; set; } = "";
    }
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetMachines_Result_V1
    {
        [JsonProperty()] public bool Success { get; set; }
        [JsonProperty()] public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty()] public string JDOrgID { get; set; } = "";
        [JsonProperty()] public string ErrorMessage { get; set; } = "";
        [JsonProperty()] public List<ServerSync_JohnDeere_GetMachines_Machine_Result_V1> Machines { get; set; } = new List<ServerSync_JohnDeere_GetMachines_Machine_Result_V1>();
    }
    /// <summary>
    /// Every machine attribute is a string except MachineGuid, including ModelYear, so any numeric
    /// use of the year needs an explicit parse.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetMachines_Machine_Result_V1
    {
        [JsonProperty()] public string MachineID { get; set; } = "";
        [JsonProperty()] public string VIN { get; set; } = "";
        [JsonProperty()] public string MachineName { get; set; } = "";
        [JsonProperty()] public string ModelYear { get; set; } = "";
        /// <summary>
        /// MachineGuid is the one Guid member and stays Guid.Empty when the JSON omits it.
        /// </summary>
        [JsonProperty()] public Guid MachineGuid { get; set; } = Guid.Empty;
        [JsonProperty()] public string VisualizationCategory { get; set; } = "";
        [JsonProperty()] public string EngineSerialNumber { get; set; } = "";
        [JsonProperty()] public string ProductKey { get; set; } = "";
        [JsonProperty()] public string TelematicsState { get; set; } = "";
        [JsonProperty()] public string MachineCategory { get; set; } = "";
        [JsonProperty()] public string MachineMake { get; set; } = "";
        [JsonProperty()] public string MachineModel { get; set; } = "";
    }

    /// <summary>
    /// Map layers sit one step below summaries: a request names a single MapLayerSummaryID within
    /// OrgID, while summaries themselves are listed per field.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetMapLayers_Request_V1
    {
        [JsonProperty()] public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty()] public string OrgID { get; set; } = "";
        [JsonProperty()] public string MapLayerSummaryID { get; set; } = "";
    }
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetMapLayers_Result_V1
    {
        [JsonProperty()] public bool Success { get; set; }
        [JsonProperty()] public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty()] public string MapLayerSummaryID { get; set; } = "";
        /// <summary>
        /// Besides the list, the result carries a single MapLayerID next to MapLayerSummaryID, and
        /// it defaults to "".
        /// </summary>
        [JsonProperty()] public string MapLayerID { get; set; } = "";
        [JsonProperty()] public string ErrorMessage { get; set; } = "";
        [JsonProperty()] public List<ServerSync_JohnDeere_GetMapLayers_MapLayer_Result_V1> MapLayers { get; set; } = new List<ServerSync_JohnDeere_GetMapLayers_MapLayer_Result_V1>();
    }
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetMapLayers_MapLayer_Result_V1
    {
        [JsonProperty()] public string MapLayerID { get; set; } = "";
        [JsonProperty()] public string MapLayerTitle { get; set; } = "";
        [JsonProperty()] public string SortName { get; set; } = "";
        /// <summary>
        /// The four doubles form a latitude/longitude bounding box. They all default to 0, so a
        /// layer whose JSON omits them reads as a zero-size box at 0,0 rather than as missing.
        /// </summary>
        [JsonProperty()] public double MinimumLatitude { get; set; } = 0;
        [JsonProperty()] public double MaximumLatitude { get; set; } = 0;
        [JsonProperty()] public double MinimumLongitude { get; set; } = 0;
        [JsonProperty()] public double MaximumLongitude { get; set; } = 0;
    }

    /// <summary>
    /// Summaries for one field, keyed by OrgID and FieldID like the boundary and operation calls.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetMapLayerSummaries_Request_V1
    {
        [JsonProperty()] public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty()] public string OrgID { get; set; } = "";
        [JsonProperty()] public string FieldID { get; set; } = "";
    }
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetMapLayerSummaries_Result_V1
    {
        [JsonProperty()] public bool Success { get; set; }
        [JsonProperty()] public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty()] public string OrgID { get; set; } = "";
        [JsonProperty()] public string FieldID { get; set; } = "";
        [JsonProperty()] public string ErrorMessage { get; set; } = "";
        /// <summary>
        /// The list starts empty, so a failed or empty response still yields a list that can be
        /// iterated.
        /// </summary>
        [JsonProperty()] public List<ServerSync_JohnDeere_GetMapLayerSummaries_MapLayerSummary_Result_V1> MapLayerSummaries { get; set; } = new List<ServerSync_JohnDeere_GetMapLayerSummaries_MapLayerSummary_Result_V1>();
    }
}
