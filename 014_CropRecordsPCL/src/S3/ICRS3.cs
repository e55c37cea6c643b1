/*
 * File storage access bound to session credentials. CreateNewSessionCredentials builds an
 * ICRSessionCredentials from a key, secret, token, expiry, bucket and folder, and that is the type
 * the client, last-modified and download members take. The download is given an expected SHA-1
 * checksum string.
 */
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Models;
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.S3
{
	public interface ICRS3
	{
		Task<bool> DownloadFileREST(ICRSessionCredentials crSessionCredentials, string key,
			FilePathApp destinationFileName, string sha1Checksum);

		void SetupConnectionLimits();

		DateTime GetFileLastModifiedDate2(ICRSessionCredentials crSessionCredentials, string key);

		ICRS3Client GetICRS3Client(ICRSessionCredentials crSessionCredentials);

		ICRSessionCredentials CreateNewSessionCredentials(string accessKeyId, string secretAccessKey,
			string sessionToken, DateTime expiration, string bucketName, string s3FolderName);
	}
}
