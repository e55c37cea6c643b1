using Newtonsoft.Json;
using System;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Only properties marked [JsonProperty] are serialised, because MemberSerialization.OptIn is
    /// set.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    class FileUploadConfirmation_V1
    {
        /// <summary>
        /// The IDs default to Guid.Empty and Status to "", so fields missing from the JSON never
        /// leave nulls.
        /// </summary>
        private Guid _FileReferenceID = Guid.Empty;

        /// <summary>
        /// Gets or sets the file reference id.
        /// </summary>
        /// <value>
        /// The file reference id.
        /// </value>
        [JsonProperty]
        public Guid FileReferenceID { get { return _FileReferenceID; } set { _FileReferenceID = value; } }


        private Guid _FileInstanceID = Guid.Empty;

        /// <summary>
        /// Gets or sets the file instance id.
        /// </summary>
        /// <value>
        /// The file instance id.
        /// </value>
        [JsonProperty]
        public Guid FileInstanceID { get { return _FileInstanceID; } set { _FileInstanceID = value; } }

        private string _Status = "";

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        [JsonProperty]
        public string Status { get { return _Status; } set { _Status = value; } }

    }
}
