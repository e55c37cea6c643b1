/*
 * Holds a set of AWS session credentials, their expiry time, and the S3 bucket and folder name,
 * all as plain settable properties.
 */
using Amazon.Runtime;
using CropRecordsPCL.FileSync;
using System;

namespace CropRecordsClientDB
{
    public class CRSessionCredentials : ICRSessionCredentials
    {
        public SessionAWSCredentials SessionAWSCredentials { get; set; }
        public DateTime Expiration { get; set; }
        public string BucketName { get; set; }
        public string S3FolderName { get; set; }

        public string AccessKeyID { get; set; }
        public string SecretAccessKey { get; set; }
        public string SessionToken { get; set; }
    }
}
