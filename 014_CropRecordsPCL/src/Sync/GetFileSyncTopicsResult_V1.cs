/*
 * Topic listing types. A topic entry holds its ID, a description, a folder, a type string,
 * permission flags, an owner flag and company, farm and field IDs. There are two request shapes:
 * V1 takes the topic types as one string, and V2 takes a list plus device types. The result holds
 * the list of topics and an error message.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    public class FileSyncTopic_V1
    {
        public Guid FileSyncTopicID { get; set; }

        public string Description { get; set; }

        public string FolderLocation { get; set; }

        public string TopicType { get; set; }

        public bool CanRead { get; set; }

        public bool CanWrite { get; set; }

        public bool CanDelete { get; set; }

        public bool IsOwner { get; set; }

        public Guid CompanyID { get; set; }

        public Guid FarmID { get; set; }

        public Guid FieldID { get; set; }

        /// <summary>
        /// Sets every string to empty and every ID to Guid.Empty. CanDelete is not assigned here
        /// but is false by default, so all permission flags start false.
        /// </summary>
        public FileSyncTopic_V1()
        {
            FileSyncTopicID = Guid.Empty;
            Description = "";
            FolderLocation = "";
            TopicType = "";
            CanRead = false;
            CanWrite = false;
            IsOwner = false;
            CompanyID = Guid.Empty;
            FarmID = Guid.Empty;
            FieldID = Guid.Empty;
        }
    }

    /// <summary>
    /// Both strings start empty rather than null.
    /// </summary>
    public class GetFileSyncTopicsRequest_V1
    {
        public string Test1 { get; set; }
        public string TopicTypes { get; set; }

        public GetFileSyncTopicsRequest_V1()
        {
            Test1 = "";
            TopicTypes = "";
        }
    }
    /// <summary>
    /// Replaces V1's single TopicTypes string with TopicTypesList and adds DeviceTypes; every
    /// member starts empty.
    /// </summary>
    public class GetFileSyncTopicsRequest_V2
    {
        public string Test1 { get; set; }
        public string DeviceTypes { get; set; }
        public List<string> TopicTypesList { get; set; }

        public GetFileSyncTopicsRequest_V2()
        {
            Test1 = "";
            DeviceTypes = "";
            TopicTypesList = new List<string>();
        }
    }

    /// <summary>
    /// Topics starts empty, so a reply with no topics still enumerates safely.
    /// </summary>
    public class GetFileSyncTopicsResult_V1
    {
        public List<FileSyncTopic_V1> Topics { get; set; } = new List<FileSyncTopic_V1>();

        public string ErrorMessage { get; set; } = "";
    }
}
