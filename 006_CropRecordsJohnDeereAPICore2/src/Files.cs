using Newtonsoft.Json;
using System;
using System.Collections.Generic;

//added quickly for simple hydration
namespace CropRecordsJohnDeereAPICore2
{
    public class JDPOSTFileIDRequest
    {
        public string? OrgID { get; set; }
        public string? Name { get; set; }
    }
    public class JDKMZ
    {
        /// <summary>
        /// Raw archive bytes; null until the caller fills them in.
        /// </summary>
        public byte[]? KMZ { get; set; }
        public string? name { get; set; }
    }
    public class JDFiles
    {
        public List<JDFile> Files { get; set; }
        //  there's one value in links I could include but I don't want to have to wrap up this process of downloading this to:
        //      https://th-user-datastore.deere.com/organizations/all

        public JDFiles()
        {
            Files = new List<JDFile>();
        }

    }

    /// <summary>
    /// One file entry from the service's file listing, plus fields filled in locally after
    /// download.
    /// </summary>
    public class JDFile
    {
        /// <summary>
        /// new Guid() is Guid.Empty, so an unset signature reads as all zeros.
        /// </summary>
        public Guid XDeereSignature { get; set; }
        public string? AtType { get; set; }
        public string? Name { get; set; }
        public string? Type { get; set; }  //file extension, sometimes say download type or content type 
        public DateTime CreatedTime { get; set; }
        public DateTime ModifiedTime { get; set; }
        /// <summary>
        /// long, so sizes past 2 GB do not overflow.
        /// </summary>
        public long NativeSize { get; set; }
        public string? Source { get; set; }
        public bool TransferPending { get; set; }
        public string? OwnedOrManuallySharedWithMe { get; set; }
        public bool SharedWithAnotherOrg { get; set; }
        public bool NewFile { get; set; }
        public string? Status { get; set; }
        public bool Archived { get; set; }
        public string? Format { get; set; }
        public string? Manufacturer { get; set; }
        public string? FileID { get; set; }
        public byte[]? FileContents { get; set; }  //this is used as a placeholder for things like CABCIAB and Boundaries that need to get downloaded after the fact.
        public List<JSONResponseLink> Links { get; set; }  //this is used and parsed after the fact for CABCIAB and Boundaries to get the download link
        public byte[]? ByteArray { get; set; }  //used for upload file to JD file api in such a way that it saves everything to all orgs without deduplicating

        public JDFile()
        {
            // Same value as the default; stated here only to make it explicit.
            XDeereSignature = new System.Guid();
            Links = new List<JSONResponseLink>();
            // Null marks that the contents have not been downloaded yet.
            FileContents = null;
        }
    }
}
