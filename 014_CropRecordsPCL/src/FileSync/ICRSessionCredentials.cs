/*
 * Temporary session credentials: an access key pair, a session token and an expiry time, plus the
 * bucket name and folder name they apply to. Every property is settable.
 */
using System;

namespace CropRecordsPCL.FileSync
{
    public interface ICRSessionCredentials
    {
        string AccessKeyID { get; set; }
        string BucketName { get; set; }
        DateTime Expiration { get; set; }
        string S3FolderName { get; set; }
        string SecretAccessKey { get; set; }
        string SessionToken { get; set; }


    }
}
