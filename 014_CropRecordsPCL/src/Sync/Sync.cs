/*
 * Declares the JSON contracts exchanged with the server for company-level sync calls: invoicing
 * price lists with discount tiers, company responsibilities, the logistics Rx report, mapping
 * statistics, soil test status, soil test sample names and company users. Results nest farm
 * objects, which in turn hold lists of per-field or per-operation items. Every class is opted in,
 * so Json.NET reads and writes only members marked with JsonProperty. Defaults of empty string,
 * Guid.Empty, zero, false and empty lists mean a member missing from incoming JSON keeps that
 * default. The user class adds a sentinel-backed tri-state scheme so that unset members are left
 * out of outgoing JSON.
 */
using CropRecordsPCL;
using CsvHelper.Configuration.Attributes;
using LandMapRLibrary;
using Microsoft.Extensions.Logging.Abstractions;
using NetTopologySuite.IO;
using Newtonsoft.Json.Linq;
using NodaTime;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Tracing;
using System.Formats.Asn1;
using System.IO.Compression;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Microsoft.Extensions.Logging;
using Microsoft.ML;

namespace CropRecordsPCL.Sync
{
    #region ServerSync_GetCompanyInvoicingPriceListsResult_V1
    /// <summary>
    /// Price list result made of flat double rates grouped by prefix (NewAcres_, AnnualAcres_,
    /// ScoutingAcres_, NewAcresTech_, LorbeBexAcres_), plus ExtraRx and two discount tier lists.
    /// Each rate defaults to zero, so a rate absent from the JSON reads as 0 and cannot be told
    /// apart from an explicit 0.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanyInvoicingPriceListsResult_V1
    {
        /// <summary>
        /// Starts as an empty list. By default Json.NET reuses an existing collection and adds the
        /// incoming items to it, so after deserializing, the list holds exactly the items in the
        /// JSON array.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public List<ServerSync_GetCompanyInvoicingPriceListsResult_Discount_V1> VolumeDiscounts { get; set; } = new List<ServerSync_GetCompanyInvoicingPriceListsResult_Discount_V1>();
        /// <summary>
        /// The initializer is the float literal 0.0f widened to double, and zero converts exactly,
        /// so every rate in this class starts at 0.0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public double NewAcres_FDC { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double NewAcres_FertPlan { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double NewAcres_FT1 { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double NewAcres_FT2 { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double NewAcres_GT { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double NewAcres_Rx { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double NewAcres_Sampling { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double NewAcres_SoilTest { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double NewAcres_TechFee { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double NewAcres_ZoneCreate { get; set; } = 0.0f;
        /// <summary>
        /// The AnnualAcres_ group has seven suffixes (FertPlan, FT1, FT2, Rx, Sampling, SoilTest,
        /// TechFee). It has no FDC, GT or ZoneCreate member, unlike the NewAcres_ group's ten.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public double AnnualAcres_FertPlan { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double AnnualAcres_FT1 { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double AnnualAcres_FT2 { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double AnnualAcres_Rx { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double AnnualAcres_Sampling { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double AnnualAcres_SoilTest { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double AnnualAcres_TechFee { get; set; } = 0.0f;
        /// <summary>
        /// Scouting rates are split only by Fall and Spring rather than by the operation suffixes
        /// used by the other groups.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public double ScoutingAcres_Fall { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double ScoutingAcres_Spring { get; set; } = 0.0f;
        /// <summary>
        /// The NewAcresTech_ group repeats the same ten suffixes as NewAcres_, from FDC through
        /// ZoneCreate, as separate values.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public double NewAcresTech_FDC { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double NewAcresTech_FertPlan { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double NewAcresTech_FT1 { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double NewAcresTech_FT2 { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double NewAcresTech_GT { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double NewAcresTech_Rx { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double NewAcresTech_Sampling { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double NewAcresTech_SoilTest { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double NewAcresTech_TechFee { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double NewAcresTech_ZoneCreate { get; set; } = 0.0f;
        /// <summary>
        /// The LorbeBexAcres_ group also repeats the ten NewAcres_ suffixes. Its tiers travel in
        /// LorbeBexDiscounts, further down.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public double LorbeBexAcres_FDC { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double LorbeBexAcres_FertPlan { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double LorbeBexAcres_FT1 { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double LorbeBexAcres_FT2 { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double LorbeBexAcres_GT { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double LorbeBexAcres_Rx { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double LorbeBexAcres_Sampling { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double LorbeBexAcres_SoilTest { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double LorbeBexAcres_TechFee { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double LorbeBexAcres_ZoneCreate { get; set; } = 0.0f;
        /// <summary>
        /// ExtraRx stands alone, outside the suffix groups.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public double ExtraRx { get; set; } = 0.0f;
        /// <summary>
        /// Separate discount tiers for the LorbeBex acre rates. This list is independent of
        /// VolumeDiscounts.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public List<ServerSync_GetCompanyInvoicingPriceListsResult_Discount_V1> LorbeBexDiscounts { get; set; } = new List<ServerSync_GetCompanyInvoicingPriceListsResult_Discount_V1>();
    }
    #endregion
    #region ServerSync_GetCompanyInvoicingPriceListsResult_Discount_V1
    /// <summary>
    /// One discount tier: an acre range given by MinAcres and MaxAcres, and a Discount value. The
    /// class stores the three doubles as sent; nothing here orders the bounds, checks for overlap
    /// between tiers or limits the range of Discount.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanyInvoicingPriceListsResult_Discount_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public double MinAcres { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double MaxAcres { get; set; } = 0.0f;
        [Newtonsoft.Json.JsonProperty]
        public double Discount { get; set; } = 0.0f;
    }
    #endregion

    #region ServerSync_GetCompanyResponsibilitiesResultFarmOperation_V1
    /// <summary>
    /// One operation row for a farm. PeopleResponsible is a single string, not a list of people.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanyResponsibilitiesResultFarmOperation_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public string OperationName { get; set; } = "";
        [Newtonsoft.Json.JsonProperty]
        public string PeopleResponsible { get; set; } = "";
    }
    #endregion
    #region ServerSync_GetCompanyResponsibilitiesResultFarm_V1
    /// <summary>
    /// Farm entry in the responsibilities result, keyed by FarmID, which stays Guid.Empty if the
    /// JSON omits it. Note and SeasonNote are independent free-text strings.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanyResponsibilitiesResultFarm_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public Guid FarmID { get; set; } = Guid.Empty;
        [Newtonsoft.Json.JsonProperty]
        public string FarmName { get; set; } = "";
        [Newtonsoft.Json.JsonProperty]
        public List<ServerSync_GetCompanyResponsibilitiesResultFarmOperation_V1> Operations { get; set; } = new List<ServerSync_GetCompanyResponsibilitiesResultFarmOperation_V1>();
        [Newtonsoft.Json.JsonProperty]
        public string Note { get; set; } = "";
        [Newtonsoft.Json.JsonProperty]
        public string SeasonNote { get; set; } = "";
    }
    #endregion
    #region ServerSync_GetCompanyResponsibilitiesResult_V1
    /// <summary>
    /// Carries the same CompanyID and Season members as the request type below, plus the Farms
    /// list.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanyResponsibilitiesResult_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;
        [Newtonsoft.Json.JsonProperty]
        public string Season { get; set; } = "";
        [Newtonsoft.Json.JsonProperty]
        public List<ServerSync_GetCompanyResponsibilitiesResultFarm_V1> Farms { get; set; } = new List<ServerSync_GetCompanyResponsibilitiesResultFarm_V1>();
    }
    #endregion

    #region ServerSync_GetCompanyResponsibilitiesRequest_V1
    /// <summary>
    /// Request identifying a company and a season. Season is free text here, with no format
    /// enforced by this class.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanyResponsibilitiesRequest_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;
        [Newtonsoft.Json.JsonProperty]
        public string Season { get; set; } = "";
    }
    #endregion
    //Request
    #region ServerSync_GetCompanyLogisticsRxReport_Request_V1
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanyLogisticsRxReport_Request_V1
    {
        /// <summary>
        /// Defaults to an empty list, so a request built without farm IDs serializes as an empty
        /// array rather than being left out.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public List<Guid> FarmIDs { get; set; } = new List<Guid>();
        /// <summary>
        /// Crop year is a plain long, and 0 is the unset default.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public long CropYear { get; set; } = 0;
    }
    #endregion
    //Result
    #region ServerSync_GetCompanyLogisticsRxReport_FieldOperation_V1
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanyLogisticsRxReport_Farm_FieldOperation_V1
    {
        /// <summary>
        /// One field and operation row of the Rx logistics report. Each row carries its own FieldID
        /// and FieldName, so a field with several operations shows up as several rows.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string FieldName { get; set; } = "";
        [Newtonsoft.Json.JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        [Newtonsoft.Json.JsonProperty]
        public string Operation { get; set; } = "";
        /// <summary>
        /// Required and NotRequired are separate flags. Both start false, and this class does not
        /// stop both from being set at once.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public bool Required { get; set; } = false;
        [Newtonsoft.Json.JsonProperty]
        public bool NotRequired { get; set; } = false;
        /// <summary>
        /// The report and file flags (ReportMade, ReportSent, ReportApproved, MadeFiles, SentFiles)
        /// are independent booleans. No order between them, such as made before sent, is enforced
        /// here.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public bool ReportMade { get; set; } = false;
        [Newtonsoft.Json.JsonProperty]
        public bool ReportSent { get; set; } = false;
        [Newtonsoft.Json.JsonProperty]
        public bool ReportApproved { get; set; } = false;
        [Newtonsoft.Json.JsonProperty]
        public bool MadeFiles { get; set; } = false;
        [Newtonsoft.Json.JsonProperty]
        public bool SentFiles { get; set; } = false;
    }
    #endregion
    #region ServerSync_GetCompanyLogisticsRxReport_Farm_V1
    /// <summary>
    /// Groups report rows under one farm by FarmID and FarmName.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanyLogisticsRxReport_Farm_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public string FarmName { get; set; } = "";
        [Newtonsoft.Json.JsonProperty]
        public Guid FarmID { get; set; } = Guid.Empty;
        [Newtonsoft.Json.JsonProperty]
        public List<ServerSync_GetCompanyLogisticsRxReport_Farm_FieldOperation_V1> FieldOperations { get; set; } = new List<ServerSync_GetCompanyLogisticsRxReport_Farm_FieldOperation_V1>();
    }
    #endregion
    #region ServerSync_GetCompanyLogisticsRxReport_Result_V1
    /// <summary>
    /// The result carries its own CropYear next to the farm list, independent of the value in the
    /// request type.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanyLogisticsRxReport_Result_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public List<ServerSync_GetCompanyLogisticsRxReport_Farm_V1> Farms { get; set; } = new List<ServerSync_GetCompanyLogisticsRxReport_Farm_V1>();
        [Newtonsoft.Json.JsonProperty]
        public long CropYear { get; set; } = 0;
    }
    #endregion

    #region ServerSync_GetCompanyMapingStats_Farm_V1
    /// <summary>
    /// Per-farm mapping counts. Field counts and the ready and remaining acreages are longs and can
    /// hold only whole numbers, while MappedAcres is a double.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanyMappingStats_Farm_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public string FarmName { get; set; } = "";
        [Newtonsoft.Json.JsonProperty]
        public long FieldsToBeMapped { get; set; } = 0;
        [Newtonsoft.Json.JsonProperty]
        public long ReadyToBeMapped { get; set; } = 0;
        /// <summary>
        /// As a long, this acreage holds only whole acres, unlike MappedAcres below.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public long ReadyToMapAcres { get; set; } = 0;
        [Newtonsoft.Json.JsonProperty]
        public long RemainingMapAcres { get; set; } = 0;
        [Newtonsoft.Json.JsonProperty]
        public long Mapped { get; set; } = 0;
        /// <summary>
        /// The only fractional acreage in this farm record.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public double MappedAcres { get; set; } = 0;
        [Newtonsoft.Json.JsonProperty]
        public string Town { get; set; } = "";
        [Newtonsoft.Json.JsonProperty]
        public string State { get; set; } = "";
        [Newtonsoft.Json.JsonProperty]
        public string Country { get; set; } = "";
        /// <summary>
        /// AssignedTo, TruckLorbeBex and Notes are plain strings, and an empty string means not
        /// supplied.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string AssignedTo { get; set; } = "";
        [Newtonsoft.Json.JsonProperty]
        public string TruckLorbeBex { get; set; } = "";
        [Newtonsoft.Json.JsonProperty]
        public string Notes { get; set; } = "";
    }
    #endregion
    #region ServerSync_GetCompanyMapingStats_Result_V1
    /// <summary>
    /// Company-wide mapping totals sent beside the per-farm list. This class stores them separately
    /// and does not derive them from Farms.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanyMappingStats_Result_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public long NumToMap { get; set; } = 0;
        [Newtonsoft.Json.JsonProperty]
        public long NumReady { get; set; } = 0;
        [Newtonsoft.Json.JsonProperty]
        public long ReadyAreaTotal { get; set; } = 0;
        [Newtonsoft.Json.JsonProperty]
        public long RemainingAreaTotal { get; set; } = 0;
        [Newtonsoft.Json.JsonProperty]
        public long NumMapped { get; set; } = 0;
        /// <summary>
        /// A double, in line with the per-farm MappedAcres, while ReadyAreaTotal and
        /// RemainingAreaTotal are longs.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public double MappedAreaTotal { get; set; } = 0;
        [Newtonsoft.Json.JsonProperty]
        public List<ServerSync_GetCompanyMappingStats_Farm_V1> Farms { get; set; } = new List<ServerSync_GetCompanyMappingStats_Farm_V1>();
    }
    #endregion

    #region ServerSync_GetCompanySoilTestStatus_Farm_V1
    /// <summary>
    /// Per-farm soil test and ground truth counts, with contact and location strings and a status
    /// enum.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanySoilTestStatus_Farm_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public Guid FarmId { get; set; } = Guid.Empty;
        [Newtonsoft.Json.JsonProperty]
        public string FarmName { get; set; } = "";
        [Newtonsoft.Json.JsonProperty]
        public long FieldsToBeSampled { get; set; } = 0;
        [Newtonsoft.Json.JsonProperty]
        public long ReadyToBeSampled { get; set; } = 0;
        [Newtonsoft.Json.JsonProperty]
        public long Sampled { get; set; } = 0;
        /// <summary>
        /// The ground truth counts (to do, ready, done) mirror the three sampling counts above as
        /// separate values.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public long NumFieldsToGroundTruth { get; set; } = 0;
        [Newtonsoft.Json.JsonProperty]
        public long NumFieldsReadyToGroundTruth { get; set; } = 0;
        [Newtonsoft.Json.JsonProperty]
        public long NumFieldsGroundTruthed { get; set; } = 0;
        [Newtonsoft.Json.JsonProperty]
        public string Town { get; set; } = "";
        [Newtonsoft.Json.JsonProperty]
        public string State { get; set; } = "";
        [Newtonsoft.Json.JsonProperty]
        public string Country { get; set; } = "";
        [Newtonsoft.Json.JsonProperty]
        public string ConsultantContact { get; set; } = "";
        [Newtonsoft.Json.JsonProperty]
        public string BusinessRegion { get; set; } = "";
        [Newtonsoft.Json.JsonProperty]
        public string Notes { get; set; } = "";
        /// <summary>
        /// PriorityCount and MultiDepthCount are separate counters with no link to the sampling
        /// counts in this class.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public long PriorityCount { get; set; } = 0;
        [Newtonsoft.Json.JsonProperty]
        public long MultiDepthCount { get; set; } = 0;
        [Newtonsoft.Json.JsonProperty]
        public string AssignedSampler { get; set; } = "";
        /// <summary>
        /// Defaults to Unknown when absent. Unless a string enum converter is configured, Json.NET
        /// writes this enum as its numeric value.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public SwatConstants.SoilSampleStatus FarmStatus { get; set; } = SwatConstants.SoilSampleStatus.Unknown;
    }
    #endregion
    #region ServerSync_GetCompanySoilTestStatus_Result_V1
    /// <summary>
    /// Company-level soil test totals. Like the mapping result, they are stored separately from the
    /// per-farm list.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanySoilTestStatus_Result_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public long NumToSoilTest { get; set; } = 0;
        [Newtonsoft.Json.JsonProperty]
        public long NumReady { get; set; } = 0;
        [Newtonsoft.Json.JsonProperty]
        public long NumSoilTested { get; set; } = 0;
        [Newtonsoft.Json.JsonProperty]
        public List<ServerSync_GetCompanySoilTestStatus_Farm_V1> Farms { get; set; } = new List<ServerSync_GetCompanySoilTestStatus_Farm_V1>();
    }
    #endregion

    #region ServerSync_GetSoilTestSampleNamesForAllFarmsResult_Farm_SampleName_V1
    /// <summary>
    /// One sample name row. FieldArea is carried as a string, not a number, so callers must parse
    /// it themselves if they need arithmetic.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetSoilTestSampleNamesForAllFarmsResult_Farm_SampleName_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public string SampleName { get; set; } = "";
        [Newtonsoft.Json.JsonProperty]
        public string FieldArea { get; set; } = "";
        [Newtonsoft.Json.JsonProperty]
        public string FieldName { get; set; } = "";
    }
    #endregion
    #region ServerSync_GetSoilTestSampleNamesForAllFarmsResult_Farm_V1
    /// <summary>
    /// Groups sample name rows under one farm together with the farm's SoilTestPrefix string.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetSoilTestSampleNamesForAllFarmsResult_Farm_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public string FarmName { get; set; } = "";
        [Newtonsoft.Json.JsonProperty]
        public string SoilTestPrefix { get; set; } = "";
        [Newtonsoft.Json.JsonProperty]
        public List<ServerSync_GetSoilTestSampleNamesForAllFarmsResult_Farm_SampleName_V1> SampleNames { get; set; } = new List<ServerSync_GetSoilTestSampleNamesForAllFarmsResult_Farm_SampleName_V1>();
    }
    #endregion
    #region ServerSync_GetSoilTestSampleNamesForAllFarmsResult_V1
    /// <summary>
    /// Success defaults to false, so a response whose JSON lacks the member reads as unsuccessful
    /// even if Farms has content.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetSoilTestSampleNamesForAllFarmsResult_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public bool Success { get; set; } = false;
        [Newtonsoft.Json.JsonProperty]
        public List<ServerSync_GetSoilTestSampleNamesForAllFarmsResult_Farm_V1> Farms { get; set; } = new List<ServerSync_GetSoilTestSampleNamesForAllFarmsResult_Farm_V1>();
    }
    #endregion
    #region ServerSync_GetSoilTestSampleNamesForAllFarmsRequest_V1
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetSoilTestSampleNamesForAllFarmsRequest_V1
    {
        /// <summary>
        /// Only the company is identified, and Guid.Empty is the unset default.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;
    }
    #endregion

    #region ServerSync_GetCompanyUsersResult_V1
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanyUsersResult_V1
    {
        /// <summary>
        /// As with the sample names result, a missing Success member reads as false.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public bool Success { get; set; } = false;
        [Newtonsoft.Json.JsonProperty]
        public List<ServerSync_GetCompanyUsers_User_V1> Users { get; set; } = new List<ServerSync_GetCompanyUsers_User_V1>();
    }
    #endregion
    #region ServerSync_GetCompanyUsers_User_V1
    /// <summary>
    /// User record whose name and flag members are backed by strings that can hold three states:
    /// unset (the sentinel), a value, or for flags "true" or "false". Json.NET calls a public
    /// method named ShouldSerialize plus a property name before writing that property. Here those
    /// methods return false while a member is unset, so a partly filled object serializes only the
    /// members that were assigned, either in code or by deserialization.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanyUsers_User_V1 : IComparable<ServerSync_GetCompanyUsers_User_V1>
    {
        /// <summary>
        /// Shared by every instance as the initial value of each backing field below. Getters and
        /// ShouldSerialize methods compare against it with string value equality, so any assigned
        /// value equal to this text is treated as unset.
        /// </summary>
        public static string stringplaceholder = "ęęęęęęęęęę";

        #region Field Members
        /// <summary>
        /// Each backing field starts at the sentinel. It changes only through the matching property
        /// setter, which is also what Json.NET calls when the member appears in incoming JSON.
        /// </summary>
        private string userName = stringplaceholder;
        private string firstName = stringplaceholder;
        private string lastName = stringplaceholder;
        /// <summary>
        /// Flag fields are strings, not bools, so that unset can be told apart from false. Once
        /// assigned they hold "true" or "false".
        /// </summary>
        private string active = stringplaceholder;
        private string isConsultant = stringplaceholder;
        private string isFarmer = stringplaceholder;
        private string isSprayOperator = stringplaceholder;
        private string isHarvester = stringplaceholder;
        private string isVariableRateOperator = stringplaceholder;
        private string wholeFarmPermission = stringplaceholder;
        private string isCompanyAdministrator = stringplaceholder;
        private string isSeederOperator = stringplaceholder;
        private string isSoilTestOperator = stringplaceholder;
        private string isFieldOperator = stringplaceholder;
        private string isFertilizerOperator = stringplaceholder;
        private string isFieldScoutingOperator = stringplaceholder;
        #endregion

        #region User Members
        [Newtonsoft.Json.JsonProperty]
        public string UserName
        {
            get
            {
                // Maps unset to "", so through the property an unset name looks the same as an
                // empty one. Use ShouldSerializeUserName to tell them apart.
                return userName != stringplaceholder ? userName : "";
            }
            // Stores the value as given. Assigning null gives a value that differs from the
            // sentinel, so the getter returns null and the member is then written.
            set { userName = value; }
        }
        /// <summary>
        /// Returns false until the setter has run. A user deserialized from JSON without UserName
        /// therefore writes no UserName when serialized again, instead of writing "".
        /// </summary>
        public bool ShouldSerializeUserName() { return userName != stringplaceholder; }
        [Newtonsoft.Json.JsonProperty]
        public string FirstName
        {
            get
            {
                return firstName != stringplaceholder ? firstName : "";
            }
            set { firstName = value; }
        }
        public bool ShouldSerializeFirstName() { return firstName != stringplaceholder; }
        [Newtonsoft.Json.JsonProperty]
        public string LastName
        {
            get
            {
                return lastName != stringplaceholder ? lastName : "";
            }
            set { lastName = value; }
        }
        public bool ShouldSerializeLastName() { return lastName != stringplaceholder; }
        [Newtonsoft.Json.JsonProperty]
        public bool Active
        {
            get
            {
                // Only an exact "true" gives true. Unset and "false" both give false, so
                // ShouldSerializeActive is the only way to tell them apart.
                return active != stringplaceholder ? active == "true" : false;
            }
            // Converts the bool to "true" or "false". After any assignment the member counts as
            // set and is always serialized, and no property call returns it to unset.
            set { active = value ? "true" : "false"; }
        }
        /// <summary>
        /// Example: on a new instance Active reads false and this returns false, so Active is
        /// omitted. After Active = false it still reads false, but this returns true and "Active":
        /// false is written.
        /// </summary>
        public bool ShouldSerializeActive() { return active != stringplaceholder; }
        [Newtonsoft.Json.JsonProperty]
        public bool IsConsultant
        {
            get
            {
                // Same tri-state pattern as Active: unset reads as false and is left out of the
                // JSON.
                return isConsultant != stringplaceholder ? isConsultant == "true" : false;
            }
            set { isConsultant = value ? "true" : "false"; }
        }
        public bool ShouldSerializeIsConsultant() { return isConsultant != stringplaceholder; }
        [Newtonsoft.Json.JsonProperty]
        public bool IsFarmer
        {
            get
            {
                // An object with only IsFarmer assigned serializes IsFarmer plus ContactID and
                // UserID, which have no ShouldSerialize method; every other tri-state member is
                // omitted.
                return isFarmer != stringplaceholder ? isFarmer == "true" : false;
            }
            set { isFarmer = value ? "true" : "false"; }
        }
        public bool ShouldSerializeIsFarmer() { return isFarmer != stringplaceholder; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsSprayOperator
        {
            get
            {
                return isSprayOperator != stringplaceholder ? isSprayOperator == "true" : false;
            }
            set { isSprayOperator = value ? "true" : "false"; }
        }
        public bool ShouldSerializeIsSprayOperator() { return isSprayOperator != stringplaceholder; }
        [Newtonsoft.Json.JsonProperty]
        public bool IsHarvester
        {
            get
            {
                return isHarvester != stringplaceholder ? isHarvester == "true" : false;
            }
            set { isHarvester = value ? "true" : "false"; }
        }
        public bool ShouldSerializeIsHarvester() { return isHarvester != stringplaceholder; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsVariableRateOperator
        {
            get
            {
                return isVariableRateOperator != stringplaceholder ? isVariableRateOperator == "true" : false;
            }
            set { isVariableRateOperator = value ? "true" : "false"; }
        }
        public bool ShouldSerializeIsVariableRateOperator() { return isVariableRateOperator != stringplaceholder; }

        [Newtonsoft.Json.JsonProperty]
        public bool WholeFarmPermission
        {
            get
            {
                // Follows the same pattern. Reading this property can never reveal whether the
                // permission was sent; only ShouldSerializeWholeFarmPermission can.
                return wholeFarmPermission != stringplaceholder ? wholeFarmPermission == "true" : false;
            }
            set { wholeFarmPermission = value ? "true" : "false"; }
        }
        public bool ShouldSerializeWholeFarmPermission() { return wholeFarmPermission != stringplaceholder; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsCompanyAdministrator
        {
            get
            {
                // Unset reads as false here too, so code that checks this flag on a partially
                // filled user sees no administrator rights unless "true" was actually assigned.
                return isCompanyAdministrator != stringplaceholder ? isCompanyAdministrator == "true" : false;
            }
            set { isCompanyAdministrator = value ? "true" : "false"; }
        }
        public bool ShouldSerializeIsCompanyAdministrator() { return isCompanyAdministrator != stringplaceholder; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsSeederOperator
        {
            get
            {
                return isSeederOperator != stringplaceholder ? isSeederOperator == "true" : false;
            }
            set { isSeederOperator = value ? "true" : "false"; }
        }
        public bool ShouldSerializeIsSeederOperator() { return isSeederOperator != stringplaceholder; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsSoilTestOperator
        {
            get
            {
                return isSoilTestOperator != stringplaceholder ? isSoilTestOperator == "true" : false;
            }
            set { isSoilTestOperator = value ? "true" : "false"; }
        }
        public bool ShouldSerializeIsSoilTestOperator() { return isSoilTestOperator != stringplaceholder; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsFieldOperator
        {
            get
            {
                // Same tri-state pattern: getter maps unset to false, setter marks the member set,
                // and the paired method below controls output.
                return isFieldOperator != stringplaceholder ? isFieldOperator == "true" : false;
            }
            set { isFieldOperator = value ? "true" : "false"; }
        }
        public bool ShouldSerializeIsFieldOperator() { return isFieldOperator != stringplaceholder; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsFertilizerOperator
        {
            get
            {
                return isFertilizerOperator != stringplaceholder ? isFertilizerOperator == "true" : false;
            }
            set { isFertilizerOperator = value ? "true" : "false"; }
        }
        public bool ShouldSerializeIsFertilizerOperator() { return isFertilizerOperator != stringplaceholder; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsFieldScoutingOperator
        {
            get
            {
                // Last of the tri-state flags. Any flag added later needs all three parts (backing
                // field at the sentinel, converting getter and setter, and a matching
                // ShouldSerialize method) to keep the unset members out of the JSON.
                return isFieldScoutingOperator != stringplaceholder ? isFieldScoutingOperator == "true" : false;
            }
            set { isFieldScoutingOperator = value ? "true" : "false"; }
        }
        public bool ShouldSerializeIsFieldScoutingOperator() { return isFieldScoutingOperator != stringplaceholder; }
        #endregion

        /// <summary>
        /// ContactID and UserID are plain auto-properties with no ShouldSerialize method, so they
        /// are always written, as Guid.Empty when never assigned.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public Guid ContactID { get; set; } = Guid.Empty;
        [Newtonsoft.Json.JsonProperty]
        public Guid UserID { get; set; } = Guid.Empty;

        /// <summary>
        /// Explicit interface implementation, reachable only through an IComparable reference, for
        /// example by List.Sort() with the default comparer. It orders users by LastName and then
        /// FirstName, using string.CompareTo, which compares by the current culture.
        /// </summary>
        int IComparable<ServerSync_GetCompanyUsers_User_V1>.CompareTo(ServerSync_GetCompanyUsers_User_V1 other)
        {
            // Uses the properties rather than the fields, so an unset name compares as "" and
            // sorts before any non-empty name.
            int lastNameComparison = this.LastName.CompareTo(other.LastName);
            if (lastNameComparison != 0)
                return lastNameComparison;
            // Reached only when the last names compare equal. Example: (Smith, Ann) against
            // (Smith, Bob) gives 0 for the last names, then Ann against Bob gives a negative
            // result, so Ann comes first.
            return this.FirstName.CompareTo(other.FirstName);
        }
    }
    #endregion
    #region ServerSync_GetCompanyUsersRequest_V1
    /// <summary>
    /// Request naming only the company whose users are asked for. Its CompanyID is always written,
    /// as Guid.Empty if not assigned.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanyUsersRequest_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;
    }
    #endregion
}
