/*
 * Defines the JSON messages the client exchanges with the sync server for several areas: granting
 * a consultant group access to a farm, reading company and file-sync permissions for a farm,
 * sharing fields between farms, listing a farm's users, and deleting or reprioritising field work
 * orders and their roles. Requests and results come in pairs, and nested lists use the small
 * per-item types beside them. Every class opts in to Json.NET serialization, so only members
 * marked with JsonProperty are read or written. Most members have initializers, so a key missing
 * from the JSON leaves Guid.Empty, an empty string or an empty list rather than null.
 */
using System;
using System.Collections.Generic;

using ICSharpCode.SharpZipLib.Zip;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.Sync
{
    #region server sync objects

    /// <summary>
    /// Pairs a company id with a consultant group name. Under opt-in serialization, a property
    /// added here without JsonProperty is never sent to the server or filled from its reply.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_FarmManagement_GetFarmCompany_Farm_ConsultantGroup_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;

        [Newtonsoft.Json.JsonProperty]
        public string ConsultantGroupName { get; set; } = "";
    }

    /// <summary>
    /// Names the company and the farm. Both default to Guid.Empty, and that value is what gets sent
    /// if a caller leaves either one unset.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_FarmManagement_GrantAccessToConsultantGroup_Request_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;

        [Newtonsoft.Json.JsonProperty]
        public Guid FarmID { get; set; } = Guid.Empty;
    }
    /// <summary>
    /// Besides Success, the result carries the FarmID and CompanyID pair. A caller holding several
    /// of these results can therefore tell which request each one answers.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_FarmManagement_GrantAccessToConsultantGroup_Result_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public bool Success { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public Guid FarmID { get; set; } = Guid.Empty;

        [Newtonsoft.Json.JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;

    }

    #endregion
    /// <summary>
    /// The request is keyed only by FarmID. The result below lists the affiliated companies and the
    /// per-field link details for that farm.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanyFarmFileSyncPermissionsRequest_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public Guid FarmID { get; set; } = Guid.Empty;
    }
    /// <summary>
    /// Both lists are created empty by their initializers. A reply that leaves out either key
    /// therefore deserializes to an empty list, and callers can loop over it without a null check.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanyFarmFileSyncPermissionsResult_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public List<ServerSync_GetCompanyFarmFileSyncPermissions_Company_V1> CompanyAffiliates { get; set; } = new List<ServerSync_GetCompanyFarmFileSyncPermissions_Company_V1>();

        [Newtonsoft.Json.JsonProperty]
        public List<ServerSync_GetCompanyFarmFileSyncPermissions_GKField_V1> GKFields { get; set; } = new List<ServerSync_GetCompanyFarmFileSyncPermissions_GKField_V1>();
    }

    /// <summary>
    /// The class has no parameterless constructor. Json.NET builds it through its single public
    /// constructor, matching the companyID and companyName parameters to the JSON keys by name,
    /// ignoring case.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanyFarmFileSyncPermissions_Company_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public Guid CompanyID { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public string CompanyName { get; set; }

        public ServerSync_GetCompanyFarmFileSyncPermissions_Company_V1(Guid companyID, string companyName)
        {
            this.CompanyID = companyID;
            this.CompanyName = companyName;
        }
    }

    /// <summary>
    /// Holds one field and its file-sync links. Each entry in Links describes one link to another
    /// company, with its own status values.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanyFarmFileSyncPermissions_GKField_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;

        [Newtonsoft.Json.JsonProperty]
        public string FieldName { get; set; } = "";

        [Newtonsoft.Json.JsonProperty]
        public List<ServerSync_GetCompanyFarmFileSyncPermissions_GKField_Link_V1> Links { get; set; } = new List<ServerSync_GetCompanyFarmFileSyncPermissions_GKField_Link_V1>();
    }

    /// <summary>
    /// The Other* members describe the partner company on the link and the This* members describe
    /// the local side of the same link. Both statuses are plain strings, and no set of allowed
    /// values is enforced here.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanyFarmFileSyncPermissions_GKField_Link_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public bool ActiveLink { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public Guid FileSyncTopicLinkID { get; set; } = Guid.Empty;

        [Newtonsoft.Json.JsonProperty]
        public Guid OtherCompanyID { get; set; } = Guid.Empty;

        [Newtonsoft.Json.JsonProperty]
        public string OtherCompanyName { get; set; } = "";

        [Newtonsoft.Json.JsonProperty]
        public string OtherCompanyStatus { get; set; } = "";

        [Newtonsoft.Json.JsonProperty]
        public string ThisCompanyName { get; set; } = "";

        [Newtonsoft.Json.JsonProperty]
        public string ThisCompanyStatus { get; set; } = "";
    }

    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanyFarmPermissionsRequest_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public Guid FarmID { get; set; } = Guid.Empty;
    }
    /// <summary>
    /// Affiliated companies and per-company permission rows come back as two separate lists. Any
    /// matching between them has to go through CompanyID.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanyFarmPermissionsResult_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public List<ServerSync_GetCompanyFarmPermissions_Company_V1> CompanyAffiliates { get; set; } = new List<ServerSync_GetCompanyFarmPermissions_Company_V1>();

        [Newtonsoft.Json.JsonProperty]
        public List<ServerSync_GetCompanyFarmPermissions_CompanyFarmPermission_V1> CompanyFarmPermissions { get; set; } = new List<ServerSync_GetCompanyFarmPermissions_CompanyFarmPermission_V1>();
    }

    /// <summary>
    /// Like the file-sync company type, it is built through its two-argument constructor. It also
    /// implements IComparable so that lists of it can be sorted by name.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanyFarmPermissions_Company_V1 : IComparable<ServerSync_GetCompanyFarmPermissions_Company_V1>
    {
        [Newtonsoft.Json.JsonProperty]
        public Guid CompanyID { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public string CompanyName { get; set; }

        public ServerSync_GetCompanyFarmPermissions_Company_V1(Guid companyID, string companyName)
        {
            this.CompanyID = companyID;
            this.CompanyName = companyName;
        }

        /// <summary>
        /// The interface is implemented explicitly, so it is reached only through IComparable, for
        /// example by List.Sort() with the default comparer. The comparison uses culture-sensitive
        /// string.CompareTo on CompanyName alone, so "Acme" sorts before "Beta" and two companies
        /// with the same name compare as 0 whatever their CompanyID.
        /// </summary>
        int IComparable<ServerSync_GetCompanyFarmPermissions_Company_V1>.CompareTo(ServerSync_GetCompanyFarmPermissions_Company_V1 other)
        {
            return this.CompanyName.CompareTo(other.CompanyName);
        }
    }

    /// <summary>
    /// Every flag is an independent bool that defaults to false. A row may therefore grant several
    /// roles at once, or none, and Active and WholeFarmPermission sit alongside the role flags.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetCompanyFarmPermissions_CompanyFarmPermission_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;

        [Newtonsoft.Json.JsonProperty]
        public string CompanyName { get; set; } = "";

        [Newtonsoft.Json.JsonProperty]
        public bool IsConsultant { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsFarmer { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsSprayOperator { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsHarvester { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsVariableRateOperator { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public bool WholeFarmPermission { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public bool Active { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsSeederOperator { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsSoilTestOperator { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsFieldOperator { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsFertilizerOperator { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsFieldScoutingOperator { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsOwner { get; set; }
    }

    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetFarmFieldSharingPermissionsRequest_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public Guid FarmID { get; set; } = Guid.Empty;
    }
    /// <summary>
    /// FarmsToShareWith lists the candidate farms. Each entry in FarmFields lists, in
    /// FarmsSharingField, the farms already sharing that field, reusing the same farm type.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetFarmFieldSharingPermissionsResult_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public List<ServerSync_GetFarmFieldSharingPermissions_Farm_V1> FarmsToShareWith { get; set; } = new List<ServerSync_GetFarmFieldSharingPermissions_Farm_V1>();

        [Newtonsoft.Json.JsonProperty]
        public List<ServerSync_GetFarmFieldSharingPermissions_Field_V1> FarmFields { get; set; } = new List<ServerSync_GetFarmFieldSharingPermissions_Field_V1>();
    }

    /// <summary>
    /// Json.NET builds this type through its single public constructor, binding the farmID and
    /// farmName parameters to the JSON keys.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetFarmFieldSharingPermissions_Farm_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public Guid FarmID { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public string FarmName { get; set; }

        public ServerSync_GetFarmFieldSharingPermissions_Farm_V1(Guid farmID, string farmName)
        {
            this.FarmID = farmID;
            this.FarmName = farmName;
        }
    }

    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetFarmFieldSharingPermissions_Field_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;

        [Newtonsoft.Json.JsonProperty]
        public string FieldName { get; set; } = "";

        /// <summary>
        /// AcresGPS and AcresNominal are two separate doubles with no relation between them
        /// enforced here, and both default to 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public double AcresGPS { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public double AcresNominal { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public string LandLocation { get; set; } = "";

        [Newtonsoft.Json.JsonProperty]
        public List<ServerSync_GetFarmFieldSharingPermissions_Farm_V1> FarmsSharingField { get; set; } = new List<ServerSync_GetFarmFieldSharingPermissions_Farm_V1>();
    }

    #region GetUsersForFarm

    /// <summary>
    /// Combines a user's identity, membership of this farm, and role flags. The harvest role here
    /// is named IsHarvestOperator, where the company permission row names it IsHarvester, so any
    /// mapping between the two types must pair those names by hand.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_GetUsersForFarm_User_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public string FullName { get; set; } = "";

        [Newtonsoft.Json.JsonProperty]
        public string Email { get; set; } = "";

        [Newtonsoft.Json.JsonProperty]
        public string CompanyName { get; set; } = "";

        /// <summary>
        /// This defaults to true. A user read from JSON without this key, or created in code and
        /// not set, counts as disabled.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public bool AccountDisabled { get; set; } = true;

        [Newtonsoft.Json.JsonProperty]
        public bool MemberOfThisFarm { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsConsultant { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsFarmer { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsSprayOperator { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsHarvestOperator { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsVariableRateOperator { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public bool WholeFarmPermission { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsSeederOperator { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsSoilTestOperator { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsFieldOperator { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsFertilizerOperator { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsFieldScoutingOperator { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public bool IsCompanyAdministrator { get; set; }

        /// <summary>
        /// Stays Guid.Empty when the server sends no contact id.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public Guid FarmContactID { get; set; } = Guid.Empty;
    }

    #endregion

    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_DeleteFieldWorkOrderRoleRequest_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public Guid FieldWorkOrderRoleID { get; set; } = Guid.Empty;
    }
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_DeleteFieldWorkOrderRoleResult_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public bool Success { get; set; }
    }

    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_DeleteFieldWorkOrderRequest_V1
    {
        /// <summary>
        /// The name is spelled FieldWorkOrderId, so Json.NET writes that exact key. When reading,
        /// Json.NET's default name matching ignores case and also accepts FieldWorkOrderID.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public Guid FieldWorkOrderId { get; set; } = Guid.Empty;
    }
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_DeleteFieldWorkOrderResult_V1
    {
        [Newtonsoft.Json.JsonProperty] public bool Success { get; set; }
    }

    /// <summary>
    /// Priority is an int and SortOrder an Int64; both are sent as given and default to 0.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_SetFieldWorkOrderPriorityRequest_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public Guid FieldWorkOrderID { get; set; } = Guid.Empty;

        [Newtonsoft.Json.JsonProperty]
        public int Priority { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public Int64 SortOrder { get; set; }
    }
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_SetFieldWorkOrderPriorityResult_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public bool Success { get; set; }
    }

    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_SetSwatMapBuilderFieldWorkOrderRoleRequest_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public Guid FieldWorkOrderID { get; set; } = Guid.Empty;

        [Newtonsoft.Json.JsonProperty]
        public Guid ContactID { get; set; } = Guid.Empty;
    }
    /// <summary>
    /// Besides Success, the result returns a FarmContactID and a FieldWorkOrderRoleID. The
    /// FieldWorkOrderRoleID is the same kind of key that
    /// ServerSync_DeleteFieldWorkOrderRoleRequest_V1 takes.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_SetSwatMapBuilderFieldWorkOrderRoleResult_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public bool Success { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public Guid FarmContactID { get; set; } = Guid.Empty;

        [Newtonsoft.Json.JsonProperty]
        public Guid FieldWorkOrderRoleID { get; set; } = Guid.Empty;
    }
}
