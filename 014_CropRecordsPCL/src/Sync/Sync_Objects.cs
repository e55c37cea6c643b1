/*
 * Defines versioned sync record shapes that Json.NET converts to and from JSON. The records cover
 * part categories, farm contacts with their roles and notifications, farm field settings, farm
 * maps, farm subscribers and several generations of the farm record. Each class opts in to
 * serialization, so only members marked JsonProperty reach the JSON. Each also exposes a RowID
 * that reads and writes its own primary Guid, so any record can be handled by one key through
 * ISyncObject. Json.NET builds each object with the parameterless constructor and then assigns
 * only the keys it finds, so constructor defaults decide what a missing key becomes. Each
 * higher-numbered version of a record shown here repeats every property of the lower ones and
 * appends more.
 */
using Newtonsoft.Json;
using NLog;
using System;

namespace CropRecordsPCL.Sync
{
    #region sync object versions
    /// <summary>
    /// With MemberSerialization.OptIn, any property without JsonProperty, such as RowID here, is
    /// never written to or read from JSON. The payload carries PartCategoryID instead.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_PartCategory_V1 : ISyncObject
    {
        /// <summary>
        /// RowID stores nothing of its own. Setting it replaces PartCategoryID and reading it
        /// returns that same Guid, so the two can never disagree.
        /// </summary>
        public Guid RowID { get { return PartCategoryID; } set { PartCategoryID = value; } }
        /// <summary>
        /// JsonProperty gives no explicit name, so the JSON key is the C# property name itself.
        /// Renaming any marked property changes the wire format, while renaming RowID does not.
        /// </summary>
        [JsonProperty]
        public Guid PartCategoryID { get; set; }
        [JsonProperty]
        public string Category { get; set; }
        /// <summary>
        /// SortOrder is text, not a number, and its default is the string "0". A plain string
        /// comparison would put "10" before "9".
        /// </summary>
        [JsonProperty]
        public string SortOrder { get; set; }
        [JsonProperty]
        public Boolean Obsolete { get; set; }

        /// <summary>
        /// These defaults apply whenever a payload omits a key. A record without Obsolete
        /// deserializes as not obsolete, and one without Category gets an empty string rather than
        /// null.
        /// </summary>
        public Obj_PartCategory_V1()
        {
            PartCategoryID = Guid.Empty;
            Category = "";
            SortOrder = "0";
            Obsolete = false;
        }

    }


    /// <summary>
    /// Notification record keyed by FarmContactNotificationID, which RowID mirrors. FarmContactID
    /// and EditedByFarmContactID share their name with the key property of Obj_FarmContact_V1.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FarmContactNotification_V1 : ISyncObject
    {
        public Guid RowID { get { return FarmContactNotificationID; } set { FarmContactNotificationID = value; } }
        [JsonProperty]
        public Guid FarmContactNotificationID { get; set; }
        [JsonProperty]
        public Guid FarmContactID { get; set; }
        [JsonProperty]
        public Boolean Viewed { get; set; }
        [JsonProperty]
        public string Description { get; set; }
        [JsonProperty]
        public string NotificationType { get; set; }
        /// <summary>
        /// RefRowID carries only a Guid. This class stores no table or type alongside it beyond the
        /// free-text NotificationType.
        /// </summary>
        [JsonProperty]
        public Guid RefRowID { get; set; }
        /// <summary>
        /// NotificationDate has no DateTimeKind fixed here. Json.NET's date handling settings
        /// decide how its zone survives a round trip.
        /// </summary>
        [JsonProperty]
        public DateTime NotificationDate { get; set; }
        [JsonProperty]
        public string NotificationPriority { get; set; }
        [JsonProperty]
        public Guid EditedByFarmContactID { get; set; }

        /// <summary>
        /// The constructor sets nothing. Keys missing from the JSON therefore leave strings null,
        /// Guids as Guid.Empty, Viewed false and NotificationDate as DateTime.MinValue.
        /// </summary>
        public Obj_FarmContactNotification_V1()
        {
        }

    }


    /// <summary>
    /// Role record keyed by FarmContactRoleID, which RowID mirrors. Role, Cellular and Email are
    /// plain strings with no format enforced here.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FarmContactRole_V1 : ISyncObject
    {
        public Guid RowID { get { return FarmContactRoleID; } set { FarmContactRoleID = value; } }
        [JsonProperty]
        public Guid FarmContactRoleID { get; set; }
        [JsonProperty]
        public Guid FarmContactID { get; set; }
        [JsonProperty]
        public String Role { get; set; }
        [JsonProperty]
        public string Cellular { get; set; }
        [JsonProperty]
        public string Email { get; set; }

        /// <summary>
        /// Empty-string defaults keep these strings non-null when keys are absent. A key sent as
        /// explicit JSON null still overwrites them with null under Json.NET's default null
        /// handling.
        /// </summary>
        public Obj_FarmContactRole_V1()
        {
            FarmContactRoleID = Guid.Empty;
            FarmContactID = Guid.Empty;
            Role = "";
            Cellular = "";
            Email = "";

        }

    }


    /// <summary>
    /// Links a FarmID to a ContactID under its own FarmContactID key. Each Is… flag is an
    /// independent boolean, so one contact can hold several of these roles at once.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FarmContact_V1 : ISyncObject
    {
        public Guid RowID { get { return FarmContactID; } set { FarmContactID = value; } }
        [JsonProperty]
        public Guid FarmContactID { get; set; }
        [JsonProperty]
        public Guid FarmID { get; set; }
        [JsonProperty]
        public Guid ContactID { get; set; }
        [JsonProperty]
        public Boolean IsConsultant { get; set; }
        [JsonProperty]
        public Boolean IsFarmer { get; set; }
        [JsonProperty]
        public Boolean IsSprayOperator { get; set; }
        [JsonProperty]
        public Boolean IsHarvester { get; set; }
        [JsonProperty]
        public Boolean IsVariableRateOperator { get; set; }
        [JsonProperty]
        public Boolean IsSeederOperator { get; set; }
        [JsonProperty]
        public Boolean IsSoilTestOperator { get; set; }
        [JsonProperty]
        public Boolean IsFieldOperator { get; set; }
        [JsonProperty]
        public Boolean IsFertilizerOperator { get; set; }
        [JsonProperty]
        public Boolean IsFieldScoutingOperator { get; set; }
        [JsonProperty]
        public Boolean WholeFarmPermission { get; set; }
        [JsonProperty]
        public Boolean Obsolete { get; set; }

        /// <summary>
        /// With an empty constructor, every flag, including WholeFarmPermission and Obsolete, is
        /// false when its key is absent. All three Guids stay Guid.Empty.
        /// </summary>
        public Obj_FarmContact_V1()
        {

        }

    }


    /// <summary>
    /// Per-farm, per-field setting keyed by FarmFieldSettingID, which RowID mirrors.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FarmFieldSetting_V1 : ISyncObject
    {
        public Guid RowID { get { return FarmFieldSettingID; } set { FarmFieldSettingID = value; } }
        [JsonProperty]
        public Guid FarmFieldSettingID { get; set; }
        [JsonProperty]
        public Guid FarmID { get; set; }
        [JsonProperty]
        public Guid FieldID { get; set; }
        [JsonProperty]
        public Boolean Active { get; set; }

        /// <summary>
        /// Active defaults to true, so a payload that omits Active yields an active setting. This
        /// differs from boolean properties that get no constructor default and fall back to false.
        /// </summary>
        public Obj_FarmFieldSetting_V1()
        {
            FarmFieldSettingID = Guid.Empty;
            FarmID = Guid.Empty;
            FieldID = Guid.Empty;
            Active = true;
        }

    }


    /// <summary>
    /// Same shape as Obj_FarmFieldSetting_V1 plus AutoGenerateWaterMaps. A V1-shaped payload read
    /// into this class gets Active true and AutoGenerateWaterMaps false from the constructor.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FarmFieldSetting_V2 : ISyncObject
    {
        public Guid RowID { get { return FarmFieldSettingID; } set { FarmFieldSettingID = value; } }
        [JsonProperty]
        public Guid FarmFieldSettingID { get; set; }
        [JsonProperty]
        public Guid FarmID { get; set; }
        [JsonProperty]
        public Guid FieldID { get; set; }
        [JsonProperty]
        public Boolean Active { get; set; }
        [JsonProperty]
        public Boolean AutoGenerateWaterMaps { get; set; }

        public Obj_FarmFieldSetting_V2()
        {
            FarmFieldSettingID = Guid.Empty;
            FarmID = Guid.Empty;
            FieldID = Guid.Empty;
            Active = true;
            AutoGenerateWaterMaps = false;
        }

    }


    /// <summary>
    /// Map record tying a FarmID to a FileReferenceID, keyed by FarmMapID, which RowID mirrors.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FarmMap_V1 : ISyncObject
    {
        public Guid RowID { get { return FarmMapID; } set { FarmMapID = value; } }
        [JsonProperty]
        public Guid FarmMapID { get; set; }
        [JsonProperty]
        public Guid FarmID { get; set; }
        [JsonProperty]
        public Guid FileReferenceID { get; set; }
        [JsonProperty]
        public string FarmMapNotes { get; set; }
        [JsonProperty]
        public DateTime DateCreated { get; set; }
        /// <summary>
        /// Acreage values travel as strings. The defaults are "0.0", not numbers, so consumers must
        /// parse them.
        /// </summary>
        [JsonProperty]
        public string AcresNominal { get; set; }
        [JsonProperty]
        public string AcresGPS { get; set; }

        public Obj_FarmMap_V1()
        {
            FarmMapID = Guid.Empty;
            FarmID = Guid.Empty;
            FileReferenceID = Guid.Empty;
            FarmMapNotes = "";
            // The default is the clock at construction in UTC. A payload without DateCreated is
            // therefore stamped with the moment it was deserialized, not with any stored time.
            DateCreated = DateTime.UtcNow;
            AcresNominal = "0.0";
            AcresGPS = "0.0";
        }

    }


    /// <summary>
    /// Links a FarmID to a ClientDeviceID under FarmSubscriberID, which RowID mirrors. The empty
    /// constructor leaves AllowEdits and Initialized false and both Guids empty when keys are
    /// absent.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FarmSubscriber_V1 : ISyncObject
    {
        public Guid RowID { get { return FarmSubscriberID; } set { FarmSubscriberID = value; } }
        [JsonProperty]
        public Guid FarmSubscriberID { get; set; }
        [JsonProperty]
        public Guid FarmID { get; set; }
        [JsonProperty]
        public Guid ClientDeviceID { get; set; }
        [JsonProperty]
        public Boolean AllowEdits { get; set; }
        [JsonProperty]
        public Boolean Initialized { get; set; }

        public Obj_FarmSubscriber_V1()
        {

        }

    }


    /// <summary>
    /// First farm shape: six properties keyed by FarmID, which RowID mirrors. Acres is a string
    /// defaulting to "0", and TimeZone is free text.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Farm_V1 : ISyncObject
    {
        public Guid RowID { get { return FarmID; } set { FarmID = value; } }
        [JsonProperty]
        public Guid FarmID { get; set; }
        [JsonProperty]
        public string FarmName { get; set; }
        [JsonProperty]
        public string Location { get; set; }
        [JsonProperty]
        public string Acres { get; set; }
        [JsonProperty]
        public string TimeZone { get; set; }
        [JsonProperty]
        public Guid OwnedByCompanyID { get; set; }

        public Obj_Farm_V1()
        {
            FarmID = Guid.Empty;
            FarmName = "";
            Location = "";
            Acres = "0";
            OwnedByCompanyID = Guid.Empty;
            TimeZone = "";
        }

    }


    /// <summary>
    /// Declared between V1 and V2 in this file despite its number. It carries every property of
    /// Obj_Farm_V6 plus soil test sampling fields, Polygrid defaults, AcresUnit and ShortFarmName.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Farm_V10 : ISyncObject
    {
        public Guid RowID { get { return FarmID; } set { FarmID = value; } }
        [JsonProperty]
        public Guid FarmID { get; set; }
        [JsonProperty]
        public string FarmName { get; set; }
        [JsonProperty]
        public string Location { get; set; }
        [JsonProperty]
        public string Acres { get; set; }
        [JsonProperty]
        public string TimeZone { get; set; }
        [JsonProperty]
        public Guid OwnedByCompanyID { get; set; }
        [JsonProperty]
        public string FileSyncDirectoryName { get; set; }
        [JsonProperty]
        public Boolean TestFarm { get; set; }
        [JsonProperty]
        public string Country { get; set; }
        [JsonProperty]
        public string Province { get; set; }
        [JsonProperty]
        public string City { get; set; }
        [JsonProperty]
        public Boolean ListInDirectory { get; set; }
        [JsonProperty]
        public string UTMZone { get; set; }
        [JsonProperty]
        public string YardLandLocation { get; set; }
        [JsonProperty]
        public string RMName { get; set; }
        [JsonProperty]
        public string RMNumber { get; set; }
        [JsonProperty]
        public string GeneralNotes { get; set; }
        [JsonProperty]
        public Guid PrimaryServiceProviderID { get; set; }
        [JsonProperty]
        public string SoilTestPrefix { get; set; }
        /// <summary>
        /// Both sample depths are Int64 with no unit of their own. The unit travels separately as
        /// text in SoilTestSampleUnit.
        /// </summary>
        [JsonProperty]
        public Int64 SoilTestSampleDepth0 { get; set; }
        [JsonProperty]
        public Int64 SoilTestSampleDepth1 { get; set; }
        [JsonProperty]
        public string SoilTestSampleUnit { get; set; }

        /// <summary>
        /// Stored as a double, unlike the string-typed Acres, so it serializes as a JSON number.
        /// </summary>
        [JsonProperty]
        public double PolygridSoilTestAreaPerSampleDefault { get; set; }

        [JsonProperty]
        public string PolygridSoilTestSampleLocationSelectionStrategyDefault { get; set; }

        [JsonProperty]
        public string AcresUnit { get; set; }

        [JsonProperty]
        public string ShortFarmName { get; set; }

        /// <summary>
        /// Every string defaults to empty (String.Empty equals ""), every Guid to Guid.Empty, every
        /// number to zero, and both booleans to false. A payload from an older farm version leaves
        /// the newer fields at these values.
        /// </summary>
        public Obj_Farm_V10()
        {
            FarmID = Guid.Empty;
            FarmName = "";
            Location = "";
            Acres = "0";
            TimeZone = "";
            OwnedByCompanyID = Guid.Empty;
            FileSyncDirectoryName = "";
            TestFarm = false;
            Country = "";
            Province = "";
            City = "";
            ListInDirectory = false;
            UTMZone = "";
            YardLandLocation = "";
            RMName = "";
            RMNumber = "";
            GeneralNotes = "";
            PrimaryServiceProviderID = Guid.Empty;
            SoilTestPrefix = "";
            SoilTestSampleDepth0 = 0;
            SoilTestSampleDepth1 = 0;
            SoilTestSampleUnit = "";
            PolygridSoilTestAreaPerSampleDefault = 0;
            PolygridSoilTestSampleLocationSelectionStrategyDefault = "";
            AcresUnit = "";
            ShortFarmName = String.Empty;
        }

    }


    /// <summary>
    /// Adds FileSyncDirectoryName, TestFarm, Country, Province, City and ListInDirectory to the six
    /// properties of Obj_Farm_V1.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Farm_V2 : ISyncObject
    {
        public Guid RowID { get { return FarmID; } set { FarmID = value; } }
        [JsonProperty]
        public Guid FarmID { get; set; }
        [JsonProperty]
        public string FarmName { get; set; }
        [JsonProperty]
        public string Location { get; set; }
        [JsonProperty]
        public string Acres { get; set; }
        [JsonProperty]
        public string TimeZone { get; set; }
        [JsonProperty]
        public Guid OwnedByCompanyID { get; set; }
        [JsonProperty]
        public string FileSyncDirectoryName { get; set; }
        [JsonProperty]
        public Boolean TestFarm { get; set; }
        [JsonProperty]
        public string Country { get; set; }
        [JsonProperty]
        public string Province { get; set; }
        [JsonProperty]
        public string City { get; set; }
        [JsonProperty]
        public Boolean ListInDirectory { get; set; }

        /// <summary>
        /// Assignments here differ from Obj_Farm_V1 only in order. Every added property starts
        /// empty or false.
        /// </summary>
        public Obj_Farm_V2()
        {
            FarmID = Guid.Empty;
            FarmName = "";
            Location = "";
            Acres = "0";
            OwnedByCompanyID = Guid.Empty;
            TimeZone = "";
            FileSyncDirectoryName = "";
            TestFarm = false;
            Country = "";
            Province = "";
            City = "";
            ListInDirectory = false;
        }

    }


    /// <summary>
    /// Obj_Farm_V2 plus UTMZone, held as free text defaulting to empty.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Farm_V3 : ISyncObject
    {
        public Guid RowID { get { return FarmID; } set { FarmID = value; } }
        [JsonProperty]
        public Guid FarmID { get; set; }
        [JsonProperty]
        public string FarmName { get; set; }
        [JsonProperty]
        public string Location { get; set; }
        [JsonProperty]
        public string Acres { get; set; }
        [JsonProperty]
        public string TimeZone { get; set; }
        [JsonProperty]
        public Guid OwnedByCompanyID { get; set; }
        [JsonProperty]
        public string FileSyncDirectoryName { get; set; }
        [JsonProperty]
        public Boolean TestFarm { get; set; }
        [JsonProperty]
        public string Country { get; set; }
        [JsonProperty]
        public string Province { get; set; }
        [JsonProperty]
        public string City { get; set; }
        [JsonProperty]
        public Boolean ListInDirectory { get; set; }
        [JsonProperty]
        public string UTMZone { get; set; }

        public Obj_Farm_V3()
        {
            FarmID = Guid.Empty;
            FarmName = "";
            Location = "";
            Acres = "0";
            TimeZone = "";
            OwnedByCompanyID = Guid.Empty;
            FileSyncDirectoryName = "";
            TestFarm = false;
            Country = "";
            Province = "";
            City = "";
            ListInDirectory = false;
            UTMZone = "";
        }

    }


    /// <summary>
    /// Obj_Farm_V3 plus YardLandLocation, RMName, RMNumber and GeneralNotes. RMNumber is a string,
    /// so leading zeros or letters pass through unchanged.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Farm_V4 : ISyncObject
    {
        public Guid RowID { get { return FarmID; } set { FarmID = value; } }
        [JsonProperty]
        public Guid FarmID { get; set; }
        [JsonProperty]
        public string FarmName { get; set; }
        [JsonProperty]
        public string Location { get; set; }
        [JsonProperty]
        public string Acres { get; set; }
        [JsonProperty]
        public string TimeZone { get; set; }
        [JsonProperty]
        public Guid OwnedByCompanyID { get; set; }
        [JsonProperty]
        public string FileSyncDirectoryName { get; set; }
        [JsonProperty]
        public Boolean TestFarm { get; set; }
        [JsonProperty]
        public string Country { get; set; }
        [JsonProperty]
        public string Province { get; set; }
        [JsonProperty]
        public string City { get; set; }
        [JsonProperty]
        public Boolean ListInDirectory { get; set; }
        [JsonProperty]
        public string UTMZone { get; set; }
        [JsonProperty]
        public string YardLandLocation { get; set; }
        [JsonProperty]
        public string RMName { get; set; }
        [JsonProperty]
        public string RMNumber { get; set; }
        [JsonProperty]
        public string GeneralNotes { get; set; }

        public Obj_Farm_V4()
        {
            FarmID = Guid.Empty;
            FarmName = "";
            Location = "";
            Acres = "0";
            TimeZone = "";
            OwnedByCompanyID = Guid.Empty;
            FileSyncDirectoryName = "";
            TestFarm = false;
            Country = "";
            Province = "";
            City = "";
            ListInDirectory = false;
            UTMZone = "";
            YardLandLocation = "";
            RMName = "";
            RMNumber = "";
            GeneralNotes = "";
        }

    }


    /// <summary>
    /// Obj_Farm_V4 plus PrimaryServiceProviderID, which defaults to Guid.Empty when the key is
    /// absent.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Farm_V5 : ISyncObject
    {
        public Guid RowID { get { return FarmID; } set { FarmID = value; } }
        [JsonProperty]
        public Guid FarmID { get; set; }
        [JsonProperty]
        public string FarmName { get; set; }
        [JsonProperty]
        public string Location { get; set; }
        [JsonProperty]
        public string Acres { get; set; }
        [JsonProperty]
        public string TimeZone { get; set; }
        [JsonProperty]
        public Guid OwnedByCompanyID { get; set; }
        [JsonProperty]
        public string FileSyncDirectoryName { get; set; }
        [JsonProperty]
        public Boolean TestFarm { get; set; }
        [JsonProperty]
        public string Country { get; set; }
        [JsonProperty]
        public string Province { get; set; }
        [JsonProperty]
        public string City { get; set; }
        [JsonProperty]
        public Boolean ListInDirectory { get; set; }
        [JsonProperty]
        public string UTMZone { get; set; }
        [JsonProperty]
        public string YardLandLocation { get; set; }
        [JsonProperty]
        public string RMName { get; set; }
        [JsonProperty]
        public string RMNumber { get; set; }
        [JsonProperty]
        public string GeneralNotes { get; set; }
        [JsonProperty]
        public Guid PrimaryServiceProviderID { get; set; }

        public Obj_Farm_V5()
        {
            FarmID = Guid.Empty;
            FarmName = "";
            Location = "";
            Acres = "0";
            TimeZone = "";
            OwnedByCompanyID = Guid.Empty;
            FileSyncDirectoryName = "";
            TestFarm = false;
            Country = "";
            Province = "";
            City = "";
            ListInDirectory = false;
            UTMZone = "";
            YardLandLocation = "";
            RMName = "";
            RMNumber = "";
            GeneralNotes = "";
            PrimaryServiceProviderID = Guid.Empty;
        }

    }


    /// <summary>
    /// Obj_Farm_V5 plus SoilTestPrefix, a string defaulting to empty.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Farm_V6 : ISyncObject
    {
        public Guid RowID { get { return FarmID; } set { FarmID = value; } }
        [JsonProperty]
        public Guid FarmID { get; set; }
        [JsonProperty]
        public string FarmName { get; set; }
        [JsonProperty]
        public string Location { get; set; }
        [JsonProperty]
        public string Acres { get; set; }
        [JsonProperty]
        public string TimeZone { get; set; }
        [JsonProperty]
        public Guid OwnedByCompanyID { get; set; }
        [JsonProperty]
        public string FileSyncDirectoryName { get; set; }
        [JsonProperty]
        public Boolean TestFarm { get; set; }
        [JsonProperty]
        public string Country { get; set; }
        [JsonProperty]
        public string Province { get; set; }
        [JsonProperty]
        public string City { get; set; }
        [JsonProperty]
        public Boolean ListInDirectory { get; set; }
        [JsonProperty]
        public string UTMZone { get; set; }
        [JsonProperty]
        public string YardLandLocation { get; set; }
        [JsonProperty]
        public string RMName { get; set; }
        [JsonProperty]
        public string RMNumber { get; set; }
        [JsonProperty]
        public string GeneralNotes { get; set; }
        [JsonProperty]
        public Guid PrimaryServiceProviderID { get; set; }
        [JsonProperty]
        public string SoilTestPrefix { get; set; }

        public Obj_Farm_V6()
        {
            FarmID = Guid.Empty;
            FarmName = "";
            Location = "";
            Acres = "0";
            TimeZone = "";
            OwnedByCompanyID = Guid.Empty;
            FileSyncDirectoryName = "";
            TestFarm = false;
            Country = "";
            Province = "";
            City = "";
            ListInDirectory = false;
            UTMZone = "";
            YardLandLocation = "";
            RMName = "";
            RMNumber = "";
            GeneralNotes = "";
            PrimaryServiceProviderID = Guid.Empty;
            SoilTestPrefix = "";
        }

    }

    #endregion
}
