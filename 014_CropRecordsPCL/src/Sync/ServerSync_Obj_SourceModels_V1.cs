/*
 * Defines the JSON shapes used in server sync, serialized with Newtonsoft.Json. They fall into two
 * groups: row objects (the Obj_* classes that implement ISyncObject) and request/result pairs for
 * admin certifications, system statistics, a sensor data upload, and field boundary and map
 * uploads. Each row class exposes RowID as an alias over its own key property, so code that only
 * sees ISyncObject reads and writes that same key. Most classes use MemberSerialization.OptIn, so
 * only members marked [JsonProperty] reach the wire and RowID is not emitted a second time.
 * Defaults set in constructors or initializers (Guid.Empty, empty strings, empty lists) remain in
 * place when incoming JSON omits a member.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// Version 1 weed row; under OptIn only the four [JsonProperty] members are serialized.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Weed_V1 : ISyncObject
    {
        /// <summary>
        /// RowID has no storage of its own: getting or setting it reads or writes WeedID. Because
        /// it lacks [JsonProperty] it is left out of the JSON, so the key appears once, as WeedID.
        /// </summary>
        public System.Guid RowID { get => WeedID; set => WeedID = value; }

        [JsonProperty]
        public System.Guid WeedID { get; set; }

        [JsonProperty]
        public string WeedName { get; set; }

        [JsonProperty]
        public System.Guid WeedTypeID { get; set; }

        [JsonProperty]
        public bool Obsolete { get; set; }

        /// <summary>
        /// Sets every serialized member explicitly, so a new row starts with an empty key and a
        /// non-null empty name. Json.NET runs this constructor before filling in members, so any
        /// member missing from the payload keeps these values.
        /// </summary>
        public Obj_Weed_V1()
        {
            WeedID = System.Guid.Empty;
            WeedName = "";
            WeedTypeID = System.Guid.Empty;
            Obsolete = false;
        }
    }

    /// <summary>
    /// Version 2 of the weed row: the Obj_Weed_V1 members plus Country. With default serializer
    /// settings, a version 1 payload read into this class leaves Country as the empty string. A
    /// version 2 payload read into Obj_Weed_V1 drops Country, because unknown members are ignored.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Weed_V2 : ISyncObject
    {
        public System.Guid RowID { get => WeedID; set => WeedID = value; }

        [JsonProperty]
        public System.Guid WeedID { get; set; }

        [JsonProperty]
        public string WeedName { get; set; }

        [JsonProperty]
        public System.Guid WeedTypeID { get; set; }

        [JsonProperty]
        public bool Obsolete { get; set; }

        [JsonProperty]
        public string Country { get; set; }

        public Obj_Weed_V2()
        {
            WeedID = System.Guid.Empty;
            WeedName = "";
            WeedTypeID = System.Guid.Empty;
            Obsolete = false;
            // Country gets a non-null default so version 1 data without the member still yields an
            // empty string here.
            Country = "";
        }
    }

    /// <summary>
    /// Summary image row whose defaults come from property initializers rather than a constructor;
    /// Json.NET applies them the same way before populating.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropPlantingSummaryImage_V1 : ISyncObject
    {
        public System.Guid RowID { get => CropPlantingSummaryImageID; set => CropPlantingSummaryImageID = value; }

        /// <summary>
        /// ShowOnReport is the one member without an initializer, so it starts false.
        /// </summary>
        [JsonProperty]
        public bool ShowOnReport { get; set; }

        [JsonProperty]
        public System.Guid CropPlantingSummaryImageID { get; set; } = System.Guid.Empty;

        [JsonProperty]
        public System.Guid CropPlantingID { get; set; } = System.Guid.Empty;

        [JsonProperty]
        public System.Guid FieldID { get; set; } = System.Guid.Empty;

        [JsonProperty]
        public string SummaryImageType { get; set; } = "";

        [JsonProperty]
        public string SummaryImageName { get; set; } = "";

        /// <summary>
        /// SourceDataHash and SourceDataHashMethod are plain strings carried as given; nothing here
        /// computes or checks a hash.
        /// </summary>
        [JsonProperty]
        public string SourceDataHash { get; set; } = "";

        [JsonProperty]
        public string SourceDataHashMethod { get; set; } = "";

        [JsonProperty]
        public System.Guid SummaryImageFileReferenceID { get; set; } = System.Guid.Empty;

        /// <summary>
        /// Defaults to DateTime.UtcNow.Ticks (100-nanosecond units) read when the instance is
        /// built. An object built now and serialized later carries its creation time, and a payload
        /// that omits this member is stamped with the time it was deserialized.
        /// </summary>
        [JsonProperty]
        public long ImageDateTicks { get; set; } = System.DateTime.UtcNow.Ticks;

        [JsonProperty]
        public string Description { get; set; } = "";
    }

    /// <summary>
    /// This class has no [JsonObject(MemberSerialization.OptIn)], so Json.NET uses its default
    /// opt-out mode and serializes every public property, including RowID alongside YPPReportID.
    /// The [JsonProperty] marks therefore do not limit what is included here.
    /// </summary>
    public class Obj_YPPReport_V1 : ISyncObject
    {
        /// <summary>
        /// RowID aliases YPPReportID. A payload carrying both names sets the same Guid twice, and
        /// whichever comes later in the JSON wins.
        /// </summary>
        public System.Guid RowID { get => YPPReportID; set => YPPReportID = value; }

        [JsonProperty]
        public System.Guid YPPReportID { get; set; } = System.Guid.Empty;

        [JsonProperty]
        public System.Guid CropPlantingID { get; set; } = System.Guid.Empty;

        [JsonProperty]
        public string ReportStatus { get; set; } = "";
    }

    /// <summary>
    /// Income and expense rate row for a farm and crop year, with the rates themselves carried as a
    /// single string.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_YppIncomeExpenseRates_V1 : ISyncObject, IYppIncomeExpenseRates, IYppIncomeExpenseRatesProperties
    {
        public System.Guid RowID { get => YppIncomeExpenseRatesId; set => YppIncomeExpenseRatesId = value; }

        [JsonProperty]
        public System.Guid YppIncomeExpenseRatesId { get; set; } = System.Guid.Empty;

        [JsonProperty]
        public System.Guid FarmId { get; set; } = System.Guid.Empty;

        [JsonProperty]
        public int CropYear { get; set; }

        [JsonProperty]
        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// Held as text, so the serializer writes it as an escaped JSON string, not a nested
        /// object; a reader must parse its contents separately.
        /// </summary>
        [JsonProperty]
        public string YppIncomeExpenseRatesJson { get; set; } = string.Empty;

        /// <summary>
        /// CreatedDate and UpdatedDate are longs with no initializer, so they are 0 until set.
        /// </summary>
        [JsonProperty]
        public long CreatedDate { get; set; }

        [JsonProperty]
        public long UpdatedDate { get; set; }

        [JsonProperty]
        public System.Guid CreatedByUserId { get; set; } = System.Guid.Empty;

        [JsonProperty]
        public System.Guid ModifiedByUserId { get; set; } = System.Guid.Empty;

        /// <summary>
        /// Has no [JsonProperty], so under OptIn it is never written to or read from the sync JSON.
        /// It holds only a locally set value and starts false.
        /// </summary>
        public bool ExistsInDatabase { get; set; }
    }

    /// <summary>
    /// Link row holding its own key, a ZoneConfigID and a CropVarietyID. The crop, farm, herbicide
    /// and weed classes below share this layout, each with its own key behind RowID and a different
    /// second Guid.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropVarietyZoneConfig_V1 : ISyncObject
    {
        public System.Guid RowID { get => CropVarietyZoneConfigID; set => CropVarietyZoneConfigID = value; }

        [JsonProperty]
        public System.Guid CropVarietyZoneConfigID { get; set; }

        [JsonProperty]
        public System.Guid ZoneConfigID { get; set; }

        [JsonProperty]
        public System.Guid CropVarietyID { get; set; }

        [JsonProperty]
        public bool Obsolete { get; set; }

        /// <summary>
        /// These assignments match what the runtime already gives a Guid (Guid.Empty) and a bool
        /// (false), so the constructor makes the defaults visible rather than changing them.
        /// </summary>
        public Obj_CropVarietyZoneConfig_V1()
        {
            CropVarietyZoneConfigID = System.Guid.Empty;
            ZoneConfigID = System.Guid.Empty;
            CropVarietyID = System.Guid.Empty;
            Obsolete = false;
        }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropZoneConfig_V1 : ISyncObject
    {
        /// <summary>
        /// RowID maps to CropZoneConfigID, the row's own key, not to ZoneConfigID or CropID.
        /// </summary>
        public System.Guid RowID { get => CropZoneConfigID; set => CropZoneConfigID = value; }

        [JsonProperty]
        public System.Guid CropZoneConfigID { get; set; }

        [JsonProperty]
        public System.Guid ZoneConfigID { get; set; }

        [JsonProperty]
        public System.Guid CropID { get; set; }

        [JsonProperty]
        public bool Obsolete { get; set; }

        public Obj_CropZoneConfig_V1()
        {
            CropZoneConfigID = System.Guid.Empty;
            ZoneConfigID = System.Guid.Empty;
            CropID = System.Guid.Empty;
            Obsolete = false;
        }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FarmZoneConfig_V1 : ISyncObject
    {
        /// <summary>
        /// RowID maps to FarmZoneConfigID, so writing RowID leaves FarmID and ZoneConfigID
        /// untouched.
        /// </summary>
        public System.Guid RowID { get => FarmZoneConfigID; set => FarmZoneConfigID = value; }

        [JsonProperty]
        public System.Guid FarmZoneConfigID { get; set; }

        [JsonProperty]
        public System.Guid ZoneConfigID { get; set; }

        [JsonProperty]
        public System.Guid FarmID { get; set; }

        [JsonProperty]
        public bool Obsolete { get; set; }

        public Obj_FarmZoneConfig_V1()
        {
            FarmZoneConfigID = System.Guid.Empty;
            ZoneConfigID = System.Guid.Empty;
            FarmID = System.Guid.Empty;
            Obsolete = false;
        }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_HerbicideZoneConfig_V1 : ISyncObject
    {
        /// <summary>
        /// RowID maps to HerbicideZoneConfigID, not to ZoneConfigID or HerbicideID.
        /// </summary>
        public System.Guid RowID { get => HerbicideZoneConfigID; set => HerbicideZoneConfigID = value; }

        [JsonProperty]
        public System.Guid HerbicideZoneConfigID { get; set; }

        [JsonProperty]
        public System.Guid ZoneConfigID { get; set; }

        [JsonProperty]
        public System.Guid HerbicideID { get; set; }

        [JsonProperty]
        public bool Obsolete { get; set; }

        public Obj_HerbicideZoneConfig_V1()
        {
            HerbicideZoneConfigID = System.Guid.Empty;
            ZoneConfigID = System.Guid.Empty;
            HerbicideID = System.Guid.Empty;
            Obsolete = false;
        }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_WeedZoneConfig_V1 : ISyncObject
    {
        /// <summary>
        /// RowID maps to WeedZoneConfigID, the row's own key, not to WeedID.
        /// </summary>
        public System.Guid RowID { get => WeedZoneConfigID; set => WeedZoneConfigID = value; }

        [JsonProperty]
        public System.Guid WeedZoneConfigID { get; set; }

        [JsonProperty]
        public System.Guid ZoneConfigID { get; set; }

        [JsonProperty]
        public System.Guid WeedID { get; set; }

        [JsonProperty]
        public bool Obsolete { get; set; }

        public Obj_WeedZoneConfig_V1()
        {
            WeedZoneConfigID = System.Guid.Empty;
            ZoneConfigID = System.Guid.Empty;
            WeedID = System.Guid.Empty;
            Obsolete = false;
        }
    }

    /// <summary>
    /// Zone configuration row with no constructor or initializers. ZoneConfigName, Description and
    /// Abbrev therefore stay null, not empty, when a payload omits them.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_ZoneConfig_V1 : ISyncObject
    {
        /// <summary>
        /// Here RowID and ZoneConfigID are one value, since this class is keyed by ZoneConfigID
        /// itself.
        /// </summary>
        public System.Guid RowID { get => ZoneConfigID; set => ZoneConfigID = value; }

        [JsonProperty]
        public System.Guid ZoneConfigID { get; set; }

        [JsonProperty]
        public string ZoneConfigName { get; set; }

        [JsonProperty]
        public string Description { get; set; }

        [JsonProperty]
        public string Abbrev { get; set; }

        [JsonProperty]
        public bool Obsolete { get; set; }
    }

    // Admin Certification Models
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Admin_GetCertifications_Result_V1
    {
        /// <summary>
        /// Success sits above a tree in which each company entry carries its own certification and
        /// integration lists.
        /// </summary>
        [JsonProperty]
        public bool Success { get; set; }

        /// <summary>
        /// Starts as an empty list. Json.NET's default reuse of an existing collection appends
        /// incoming items to it, so any item placed here by default would stay ahead of the
        /// deserialized ones.
        /// </summary>
        [JsonProperty]
        public List<ServerSync_Admin_CertificationCompany_Result_V1> Companies { get; set; } = new List<ServerSync_Admin_CertificationCompany_Result_V1>();
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Admin_CertificationCompany_Result_V1
    {
        [JsonProperty]
        public System.Guid CompanyOrFarmID { get; set; } = System.Guid.Empty;

        /// <summary>
        /// CompanyOrFarmName and CompanyOrFarmType have no initializer and stay null when absent,
        /// unlike the Guid key beside them.
        /// </summary>
        [JsonProperty]
        public string CompanyOrFarmName { get; set; }

        [JsonProperty]
        public string CompanyOrFarmType { get; set; }

        /// <summary>
        /// Both lists are created empty for each instance, so a company with no certifications or
        /// integrations serializes [] rather than null.
        /// </summary>
        [JsonProperty]
        public List<ServerSync_Admin_CompanyCertification_Result_V1> Certifications { get; set; } = new List<ServerSync_Admin_CompanyCertification_Result_V1>();

        [JsonProperty]
        public List<ServerSync_Admin_CompanyIntegration_Result_V1> Integrations { get; set; } = new List<ServerSync_Admin_CompanyIntegration_Result_V1>();
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Admin_CompanyCertification_Result_V1
    {
        [JsonProperty]
        public string CertificationType { get; set; } = string.Empty;

        [JsonProperty]
        public string CertificationCategory { get; set; } = string.Empty;
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Admin_CompanyIntegration_Result_V1
    {
        /// <summary>
        /// Type is the only member, so each entry serializes as an object with a single string
        /// property.
        /// </summary>
        [JsonProperty]
        public string Type { get; set; } = string.Empty;
    }

    // Certification Types Models
    public class Admin_GetCertificationTypes_Result
    {
        /// <summary>
        /// Compile-time constants, which Json.NET does not serialize. Other assemblies copy these
        /// values in when they compile, so changing one needs those assemblies rebuilt.
        /// </summary>
        public const string SWATCertified = "SWAT";
        public const string Uncertified = "Uncertified";
        public const string Certified = "Certified";
        public const string AuthorizedCertifier = "Authorized Certifier";

        /// <summary>
        /// Public fields, not properties. Errors starts false and ErrorMessage empty, while Result
        /// has no initializer and is null until assigned.
        /// </summary>
        public bool Errors = false;

        public string ErrorMessage = "";

        public ServerSync_Admin_GetCertificationTypes_Result_V1 Result;
    }

    /// <summary>
    /// Request with no members; it serializes as an empty JSON object.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Admin_GetCertificationTypes_Request_V1
    {
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Admin_GetCertificationTypes_Result_V1
    {
        [JsonProperty]
        public bool Success { get; set; }

        /// <summary>
        /// Starts as an empty list, so a result with no types still serializes [].
        /// </summary>
        [JsonProperty]
        public List<ServerSync_Admin_CertificationType_Result_V1> AdminCertificationTypes { get; set; } = new List<ServerSync_Admin_CertificationType_Result_V1>();
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Admin_CertificationType_Result_V1
    {
        [JsonProperty]
        public string CertificationType { get; set; } = string.Empty;

        [JsonProperty]
        public string Description { get; set; } = string.Empty;

        [JsonProperty]
        public string Agreement { get; set; } = string.Empty;
    }

    // System Stats Models
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_GetSystemStatsRequest_V1
    {
        /// <summary>
        /// Defaults to the current UTC year, read once when the object is built, so a request
        /// created just before the year changes keeps the earlier year.
        /// </summary>
        [JsonProperty]
        public int Year { get; set; } = System.DateTime.UtcNow.Year;
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_GetSystemStatsResult_V1
    {
        /// <summary>
        /// All counters are longs. Each time window has a total, and for the 3-month and yearly
        /// windows there are separate iOS, Android and Windows counts beside the total.
        /// </summary>
        [JsonProperty]
        public long TotalFileSyncFileBytes { get; set; }

        [JsonProperty]
        public long NumberOfActiveUsers { get; set; }

        [JsonProperty]
        public long DevicesSynchedInLastDay { get; set; }

        [JsonProperty]
        public long DevicesSynchedInLastWeek { get; set; }

        [JsonProperty]
        public long DevicesSynchedInLastMonth { get; set; }

        [JsonProperty]
        public long NumberOfUsersInLastMonth { get; set; }

        [JsonProperty]
        public long DevicesSynchedInLast3Months { get; set; }

        [JsonProperty]
        public long iOSDevicesSynchedInLast3Months { get; set; }

        [JsonProperty]
        public long androidDevicesSynchedInLast3Months { get; set; }

        [JsonProperty]
        public long windowsDevicesSynchedInLast3Months { get; set; }

        [JsonProperty]
        public long NumberOfUsersInLast3Months { get; set; }

        [JsonProperty]
        public long DevicesSynchedInLastYear { get; set; }

        [JsonProperty]
        public long iOSDevicesSynchedInLastYear { get; set; }

        [JsonProperty]
        public long androidDevicesSynchedInLastYear { get; set; }

        [JsonProperty]
        public long windowsDevicesSynchedInLastYear { get; set; }

        [JsonProperty]
        public long NumberOfUsersInLastYear { get; set; }

        /// <summary>
        /// Per-crop-year rows. The constructor supplies an empty list, but a payload with an
        /// explicit null here replaces it with null under default null handling.
        /// </summary>
        [JsonProperty]
        public List<ServerSync_GetSystemStatsResult_CropYear_V1> CropYearStats { get; set; }

        /// <summary>
        /// Setting the longs to 0 repeats the runtime default; the assignment that changes anything
        /// is CropYearStats, the only member that would otherwise be null.
        /// </summary>
        public ServerSync_GetSystemStatsResult_V1()
        {
            TotalFileSyncFileBytes = 0;
            NumberOfActiveUsers = 0;
            DevicesSynchedInLastDay = 0;
            DevicesSynchedInLastWeek = 0;
            DevicesSynchedInLastDay = 0;
            DevicesSynchedInLastMonth = 0;
            NumberOfUsersInLastMonth = 0;
            DevicesSynchedInLast3Months = 0;
            iOSDevicesSynchedInLast3Months = 0;
            androidDevicesSynchedInLast3Months = 0;
            windowsDevicesSynchedInLast3Months = 0;
            NumberOfUsersInLast3Months = 0;
            DevicesSynchedInLastYear = 0;
            iOSDevicesSynchedInLastYear = 0;
            androidDevicesSynchedInLastYear = 0;
            windowsDevicesSynchedInLastYear = 0;
            NumberOfUsersInLastYear = 0;
            CropYearStats = new List<ServerSync_GetSystemStatsResult_CropYear_V1>();
        }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_GetSystemStatsResult_CropYear_V1
    {
        /// <summary>
        /// One entry per crop year with whole-number totals; TotalAcres is a long, so fractional
        /// acres cannot be carried.
        /// </summary>
        [JsonProperty]
        public int CropYear { get; set; }

        [JsonProperty]
        public long TotalFarms { get; set; }

        [JsonProperty]
        public long TotalFields { get; set; }

        [JsonProperty]
        public long TotalAcres { get; set; }
    }

    // AquaSpy Models
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_AquaSpy_Upload_Request_V1
    {
        /// <summary>
        /// [JsonProperty] without a name keeps the member name as written, so the JSON key is the
        /// lowercase details. The member has no initializer and is serialized as null until set.
        /// </summary>
        [JsonProperty]
        public AquaSpy_V01 details { get; set; }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_AquaSpy_Upload_Result_V1
    {
        /// <summary>
        /// ErrorMessage is empty rather than null by default; RowsImported starts at 0 and Success
        /// at false.
        /// </summary>
        [JsonProperty]
        public string ErrorMessage { get; set; } = "";

        [JsonProperty]
        public int RowsImported { get; set; }

        [JsonProperty]
        public bool Success { get; set; }
    }

    // ClimateFieldView Models
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_ClimateFieldView_UploadFieldBoundary_Request_V1
    {
        /// <summary>
        /// Guid keys (CompanyID, FarmID) travel together with string identifiers (CFVOrgID,
        /// CFVFarmID). The string ones default to empty and the Guids to Guid.Empty.
        /// </summary>
        [JsonProperty]
        public System.Guid CompanyID { get; set; } = System.Guid.Empty;

        [JsonProperty]
        public string CFVOrgID { get; set; } = "";

        [JsonProperty]
        public System.Guid FarmID { get; set; } = System.Guid.Empty;

        [JsonProperty]
        public string CFVFarmID { get; set; } = "";

        /// <summary>
        /// AllFields is sent independently of Fields; both go out as given, and Fields is an empty
        /// list by default.
        /// </summary>
        [JsonProperty]
        public bool AllFields { get; set; }

        [JsonProperty]
        public List<ServerSync_ClimateFieldView_UploadFieldBoundary_Field_Request_V1> Fields { get; set; } = new List<ServerSync_ClimateFieldView_UploadFieldBoundary_Field_Request_V1>();
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_ClimateFieldView_UploadFieldBoundary_Result_V1
    {
        /// <summary>
        /// An overall Success and ErrorMessage sit beside a per-field list whose entries each have
        /// their own Success, so one result can hold mixed per-field outcomes.
        /// </summary>
        [JsonProperty]
        public bool Success { get; set; }

        [JsonProperty]
        public string ErrorMessage { get; set; } = "";

        [JsonProperty]
        public List<ServerSync_ClimateFieldView_UploadFieldBoundary_Field_Result_V1> Fields { get; set; } = new List<ServerSync_ClimateFieldView_UploadFieldBoundary_Field_Result_V1>();
    }

    /// <summary>
    /// Field entry pairing a FieldID Guid with a CFVFieldID string, both defaulting to empty
    /// values.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_ClimateFieldView_UploadFieldBoundary_Field_Request_V1
    {
        [JsonProperty]
        public System.Guid FieldID { get; set; } = System.Guid.Empty;

        [JsonProperty]
        public string CFVFieldID { get; set; } = "";
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_ClimateFieldView_UploadFieldBoundary_Field_Result_V1
    {
        [JsonProperty]
        public bool Success { get; set; }

        [JsonProperty]
        public System.Guid FieldID { get; set; } = System.Guid.Empty;

        [JsonProperty]
        public string CFVFieldID { get; set; } = "";
    }

    /// <summary>
    /// Same members as the field boundary request, but typed with its own field entry classes.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_ClimateFieldView_UploadStandardMaps_Request_V1
    {
        [JsonProperty]
        public System.Guid CompanyID { get; set; } = System.Guid.Empty;

        [JsonProperty]
        public string CFVOrgID { get; set; } = "";

        [JsonProperty]
        public System.Guid FarmID { get; set; } = System.Guid.Empty;

        [JsonProperty]
        public string CFVFarmID { get; set; } = "";

        [JsonProperty]
        public bool AllFields { get; set; }

        [JsonProperty]
        public List<ServerSync_ClimateFieldView_UploadStandardMaps_Field_Request_V1> Fields { get; set; } = new List<ServerSync_ClimateFieldView_UploadStandardMaps_Field_Request_V1>();
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_ClimateFieldView_UploadStandardMaps_Result_V1
    {
        /// <summary>
        /// Same shape as the field boundary result: an overall flag and message plus per-field
        /// entries.
        /// </summary>
        [JsonProperty]
        public bool Success { get; set; }

        [JsonProperty]
        public string ErrorMessage { get; set; } = "";

        [JsonProperty]
        public List<ServerSync_ClimateFieldView_UploadStandardMaps_Field_Result_V1> Fields { get; set; } = new List<ServerSync_ClimateFieldView_UploadStandardMaps_Field_Result_V1>();
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_ClimateFieldView_UploadStandardMaps_Field_Request_V1
    {
        [JsonProperty]
        public System.Guid FieldID { get; set; } = System.Guid.Empty;

        [JsonProperty]
        public string CFVFieldID { get; set; } = "";
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_ClimateFieldView_UploadStandardMaps_Field_Result_V1
    {
        /// <summary>
        /// Per-field outcome that echoes back both identifiers, so each entry can be matched to its
        /// request entry by FieldID or CFVFieldID.
        /// </summary>
        [JsonProperty]
        public bool Success { get; set; }

        [JsonProperty]
        public System.Guid FieldID { get; set; } = System.Guid.Empty;

        [JsonProperty]
        public string CFVFieldID { get; set; } = "";
    }

    // ClimateFieldView Configuration Models
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_ClimateFieldView_GetConfiguration_Request_V1
    {
        /// <summary>
        /// CompanyID defaults to Guid.Empty when not set.
        /// </summary>
        [JsonProperty]
        public System.Guid CompanyID { get; set; } = System.Guid.Empty;

        /// <summary>
        /// Defaults to true, so a payload that omits it still deserializes as true.
        /// </summary>
        [JsonProperty]
        public bool RefreshData { get; set; } = true;

        /// <summary>
        /// Has no initializer and so defaults to false.
        /// </summary>
        [JsonProperty]
        public bool AutoAssignOrgFarmFields { get; set; }
    }
}
