/*
 * Defines the messages for file-sync operations: accepting, creating and deleting links between
 * farms and other companies, setting up sync topics for a company or farm, confirming a server
 * file upload, and requesting archive history. Plain request classes without Json.NET attributes
 * sit beside opt-in ServerSync_ wire types that carry a batch of links. Each batch result reports
 * an overall Success plus one Success per link. Identifiers default to Guid.Empty and strings to
 * "".
 */
using System;
using System.Collections.Generic;

using System.Security.Cryptography;

namespace CropRecordsPCL.Sync
{
    #region AcceptFarmFileSyncLinks
    /// <summary>
    /// Carries a single link id with no Json.NET attributes, while the ServerSync accept request
    /// below wraps a list of such ids.
    /// </summary>
    public class AcceptFarmFileSyncLinkRequest
    {
        public Guid FileSyncTopicLinkID { get; set; } = Guid.Empty;
    }

    #region server sync objects

    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_AcceptFarmFileSyncLinksRequest_V1
    {
        /// <summary>
        /// The property is named lowercase links, and Json.NET writes that exact spelling as the
        /// JSON key.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public List<ServerSync_AcceptFarmFileSyncLinksRequest_Link_V1> links { get; set; } = new List<ServerSync_AcceptFarmFileSyncLinksRequest_Link_V1>();
    }
    /// <summary>
    /// Holds an overall Success plus a list of per-link results, each with its own Success and link
    /// id. A batch can therefore partly succeed.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_AcceptFarmFileSyncLinksResult_V1
    {
        [Newtonsoft.Json.JsonProperty] public bool Success { get; set; }
        [Newtonsoft.Json.JsonProperty]
        public List<ServerSync_AcceptFarmFileSyncLinksResult_Link_V1> links { get; set; } = new List<ServerSync_AcceptFarmFileSyncLinksResult_Link_V1>();
    }

    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_AcceptFarmFileSyncLinksRequest_Link_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public Guid FileSyncTopicLinkID { get; set; } = Guid.Empty;
    }
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_AcceptFarmFileSyncLinksResult_Link_V1
    {
        [Newtonsoft.Json.JsonProperty] public bool Success { get; set; }
        [Newtonsoft.Json.JsonProperty]
        public Guid FileSyncTopicLinkID { get; set; } = Guid.Empty;
    }

    #endregion
    #endregion

    #region AddFileSyncTopicsForCompany

    /// <summary>
    /// These classes carry no Json.NET attributes, so under Json.NET's default opt-out handling
    /// every public property is serialized.
    /// </summary>
    public class FileSyncAddFileSyncTopicsForCompanyRequest_V1
    {
        public Guid CompanyID { get; set; } = Guid.Empty;
    }
    public class FileSyncAddFileSyncTopicsForCompanyResult_V1
    {
        public bool Success { get; set; }
        /// <summary>
        /// Unlike the farm result below, ErrorMessage has no initializer and stays null until set.
        /// </summary>
        public string ErrorMessage { get; set; }
    }

    #endregion

    #region AddFileSyncTopicsForFarm

    public class FileSyncAddFileSyncTopicsForFarmRequest_V1
    {
        public Guid FarmID { get; set; } = Guid.Empty;

        /// <summary>
        /// Defaults to 1 and is sent as 1 unless the caller sets another value.
        /// </summary>
        public int ConfigVersion { get; set; } = 1;
    }
    public class FileSyncAddFileSyncTopicsForFarmResult_V1
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; } = "";
    }

    #endregion

    #region server sync objects

    /// <summary>
    /// Returns the server file instance id together with Success and an ErrorMessage that defaults
    /// to "".
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class FileSyncServerFileUploadConfirmationResult_V1
    {
        [Newtonsoft.Json.JsonProperty] public bool Success { get; set; }
        [Newtonsoft.Json.JsonProperty] public Guid FileSyncServerFileInstanceID { get; set; } = Guid.Empty;
        [Newtonsoft.Json.JsonProperty] public string ErrorMessage { get; set; } = "";
    }
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class FileSyncServerFileUploadConfirmation_V1
    {
        [Newtonsoft.Json.JsonProperty] public Guid FileSyncServerFileInstanceID { get; set; } = Guid.Empty;
        /// <summary>
        /// Status is a free string, and no set of allowed values is enforced here.
        /// </summary>
        [Newtonsoft.Json.JsonProperty] public string Status { get; set; } = "";
    }

    #endregion

    #region server sync objects

    /// <summary>
    /// Holds the same six values as ServerSync_CreateFarmFileSyncLinksRequest_Link_V1, with FarmID,
    /// FieldID and OtherCompanyID as Guids. TopicType, ShareType and ShareDirection are unchecked
    /// strings that default to "".
    /// </summary>
    public class CreateFarmFileSyncLinkRequest
    {
        public Guid FarmID { get; set; } = Guid.Empty;
        public Guid FieldID { get; set; } = Guid.Empty;

        public Guid OtherCompanyID { get; set; } = Guid.Empty;

        public string TopicType { get; set; } = "";
        public string ShareType { get; set; } = "";
        public string ShareDirection { get; set; } = "";
    }

    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_CreateFarmFileSyncLinksRequest_Link_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public Guid OtherCompanyID { get; set; } = Guid.Empty;
        [Newtonsoft.Json.JsonProperty]
        public Guid FarmID { get; set; } = Guid.Empty;
        [Newtonsoft.Json.JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        [Newtonsoft.Json.JsonProperty]
        public string TopicType { get; set; } = "";

        [Newtonsoft.Json.JsonProperty]
        public string ShareType { get; set; } = "";
        [Newtonsoft.Json.JsonProperty]
        public string ShareDirection { get; set; } = "";
    }
    /// <summary>
    /// Besides Success, the result flags NoFileSyncTopic and RequestAlreadyExists. It echoes the
    /// company, farm, field and topic type of the request but not its share type or direction.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_CreateFarmFileSyncLinksResult_Link_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public bool Success { get; set; }
        [Newtonsoft.Json.JsonProperty]
        public bool NoFileSyncTopic { get; set; }
        [Newtonsoft.Json.JsonProperty]
        public bool RequestAlreadyExists { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public Guid OtherCompanyID { get; set; } = Guid.Empty;
        [Newtonsoft.Json.JsonProperty]
        public Guid FarmID { get; set; } = Guid.Empty;
        [Newtonsoft.Json.JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        [Newtonsoft.Json.JsonProperty]
        public string TopicType { get; set; } = "";
    }

    #endregion

    #region DeleteFarmFileSyncLink

    public class DeleteFarmFileSyncLinkRequest
    {
        public Guid FileSyncTopicLinkID { get; set; } = Guid.Empty;
    }

    #region server sync objects

    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_DeleteFarmFileSyncLinksRequest_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public List<ServerSync_DeleteFarmFileSyncLinksRequest_Link_V1> links { get; set; } = new List<ServerSync_DeleteFarmFileSyncLinksRequest_Link_V1>();
    }
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_DeleteFarmFileSyncLinksResult_V1
    {
        [Newtonsoft.Json.JsonProperty] public bool Success { get; set; }
        [Newtonsoft.Json.JsonProperty]
        public List<ServerSync_DeleteFarmFileSyncLinksResult_Link_V1> links { get; set; } = new List<ServerSync_DeleteFarmFileSyncLinksResult_Link_V1>();
    }

    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_DeleteFarmFileSyncLinksRequest_Link_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public Guid FileSyncTopicLinkID { get; set; } = Guid.Empty;
    }
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ServerSync_DeleteFarmFileSyncLinksResult_Link_V1
    {
        [Newtonsoft.Json.JsonProperty]
        public bool Success { get; set; }
        [Newtonsoft.Json.JsonProperty]
        public Guid FileSyncTopicLinkID { get; set; } = Guid.Empty;
    }

    #endregion
    #endregion

    #region FileSyncArchiveHistories

    /// <summary>
    /// An archive history entry with no Json.NET attributes, where every public property counts.
    /// Active defaults to true and the id fields default to Guid.Empty.
    /// </summary>
    public class FileSyncArchiveHistoryEntry_V1
    {
        public bool Archived { get; set; }
        public bool AutoDownload { get; set; }
        public Guid FileSyncArchiveHistoryID { get; set; } = Guid.Empty;
        public string FilePath { get; set; } = "";

        public bool Active { get; set; } = true;
        /// <summary>
        /// The initializer runs for each new instance and stores DateTime.UtcNow as ticks, counted
        /// in 100-nanosecond units from 0001-01-01 UTC. An instance built by a deserializer gets
        /// this stamp first and keeps it only if the JSON has no OpDate.
        /// </summary>
        public Int64 OpDate { get; set; } = DateTime.UtcNow.Ticks;
        public Guid OpGroup { get; set; } = Guid.Empty;
        public string By { get; set; } = "";
        public Guid ContactID { get; set; } = Guid.Empty;
        public Guid PrevID { get; set; } = Guid.Empty;
    }

    /// <summary>
    /// Names a topic plus an Int64 OpTimeStamp that defaults to 0 when the caller does not set it.
    /// </summary>
    public class GetFileSyncArchiveHistoriesRequest_V1
    {
        public Guid FileSyncTopicID { get; set; } = Guid.Empty;
        public Int64 OpTimeStamp { get; set; }
    }
    #endregion
}
