/*
 * Fetches objects from Amazon S3 for a signed-in session and builds the credential objects and SDK
 * client that S3 work needs. DownloadFileREST signs a GET by hand, streams the body to a local
 * file and, when a checksum is given, compares the file's SHA-1 and deletes the file on mismatch.
 * GetFileLastModifiedDate2 reads Last-Modified from a HEAD request made through S3Rest.
 * CreateNewSessionCredentials produces the credentials the other methods consume: its plain
 * strings feed the hand-signed request, and its SDK credential object feeds GetICRS3Client.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using CropRecordsClientDB.FileSync;
using CropRecordsPCL.Models;
using CropRecordsPCL.Timing;
using System.Threading.Tasks;
using CropRecordsPCL;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.S3;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB.S3
{
    [SRDISingletonAsInterfaces]
    public class CRS3 : ICRS3
    {
        /// <summary>
        /// May be null; every use goes through ?. so a missing logger only silences the error
        /// messages.
        /// </summary>
        ILogger<CRS3> logger;
        public CRS3(ILogger<CRS3> logger)
        {
            this.logger = logger;
        }
        /// <summary>
        /// Returns true only when S3 answered 200, the body was written to destinationFileName and,
        /// if sha1Checksum is non-empty, the file's SHA-1 matched it; any exception along the way
        /// is logged and yields false.
        /// </summary>
        public async Task<bool> DownloadFileREST(ICRSessionCredentials crSessionCredentials, string key, FilePathApp destinationFileName, string sha1Checksum)
        {
            bool retval = false;
            try
            {



                string accessKeyId = crSessionCredentials.AccessKeyID;
                string secretAccessKey = crSessionCredentials.SecretAccessKey;
                string bucketName = crSessionCredentials.BucketName;

                System.DateTime timeStamp = DateTime.UtcNow;
                // The invariant culture keeps English day and month names. The same string goes
                // into both the signed text and the X-Amz-Date header, so the two must stay
                // identical or the signature no longer matches.
                string httpDate = timeStamp.ToString("ddd, dd MMM yyyy HH:mm:ss ", System.Globalization.CultureInfo.InvariantCulture) + "GMT";
                string fileNameWithPath = "/" + bucketName + "/" + key;
                string implementationHeaders = "x-amz-security-token:" + crSessionCredentials.SessionToken;
                string implementationDate = "x-amz-date:" + httpDate;
                // S3 signature version 2 string to sign: the verb, then empty Content-MD5,
                // Content-Type and Date lines (Date is empty because x-amz-date carries the time),
                // then the x-amz headers in lowercase sorted order, date before security-token,
                // then the /bucket/key resource. Changing that order or case breaks the signature.
                string stringToSign = "GET" + "\n\n\n\n" + implementationDate + "\n" + implementationHeaders + "\n" + fileNameWithPath;

                System.Text.Encoding ascii = new System.Text.UTF8Encoding();
                System.Security.Cryptography.HMACSHA1 signature = new System.Security.Cryptography.HMACSHA1();
                signature.Key = ascii.GetBytes(secretAccessKey);
                byte[] bytes = ascii.GetBytes(stringToSign);
                // HMAC-SHA1 over the UTF-8 bytes, keyed with the secret access key and
                // Base64-encoded; it is sent as "AWS accessKeyId:signature".
                string encodedCanonical = Convert.ToBase64String(signature.ComputeHash(bytes));

                string strServerURL = "https://s3.amazonaws.com/" + bucketName + "/" + key;
                var httpRequest = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, strServerURL);
                httpRequest.Headers.Add("User-Agent", "dotnet");
                httpRequest.Headers.Add("x-amz-security-token", crSessionCredentials.SessionToken);
                httpRequest.Headers.Add("X-Amz-Date", httpDate);
                httpRequest.Headers.Add("Authorization", "AWS " + accessKeyId + ":" + encodedCanonical);

                TimingAnalyzerTimer tTimer1 = TimingAnalyzer.Start("CRS3.DownloadFileREST Downloading File");
                using (var response = await CRS3Rest_HttpManager.GetHttpClient().SendAsync(httpRequest).ConfigureAwait(false))
                {
                    if (response != null)
                    {
                        if (response.StatusCode == System.Net.HttpStatusCode.OK)
                        {
                            using (var instream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                            {
                                // File.Create truncates any existing file, so no old bytes
                                // remain after a shorter download.
                                using (Stream output = File.Create(destinationFileName.ToString()))
                                {
                                    await instream.CopyToAsync(output).ConfigureAwait(false);
                                }
                            }
                            retval = true;
                        }
                        else
                        {
                            // On any status other than 200 no file is written; the body is logged
                            // with the signing date and ticks, and the result stays false.
                            string responseBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                            string sError = $"Error3033 - Could Not download file {destinationFileName} - Response.StatusCode= {response.StatusCode}, httpDate={httpDate}, timestampTicks={timeStamp.Ticks},responseBody={responseBody} ";
                            logger?.LogError(sError);
                        }
                    }
                }
                tTimer1.Stop();

                if (retval) //check the sha1
                {
                    // Verification is skipped when sha1Checksum is empty, so the download then
                    // counts as successful unchecked.
                    TimingAnalyzerTimer tTimer2 = TimingAnalyzer.Start("CRS3.DownloadFileREST Verifying Checksum");
                    //Do the sha1 Checksum
                    if (sha1Checksum != "")
                    {
                        CropRecordsClientDB.Files.CRFileIO crf = new CropRecordsClientDB.Files.CRFileIO();
                        string sha1File = crf.SHA1CHecksum(destinationFileName);
                        // On mismatch the file is deleted so no bad copy stays at the destination;
                        // a failure to delete is ignored and false is still returned.
                        if (sha1Checksum != sha1File)
                        {
                            string sError = string.Format("Error3039 - Could Not download file {0} - SHA1Checksums do not match expected '{1}' but found '{2}' ", destinationFileName, sha1Checksum, sha1File);
                            logger?.LogError(sError);
                            try
                            {
                                if (File.Exists(destinationFileName.ToString())) File.Delete(destinationFileName.ToString());
                            }
                            catch (Exception )
                            {

                            }
                            retval = false;

                        }
                    }
                    tTimer2.Stop();

                }

            }
            catch (Exception ex)
            {
                string sError = string.Format("Error3050 - Could Not download file {0} - Exception={1} ", destinationFileName, ex.ToString());
                logger?.LogError(sError);
                retval = false;
            }
            return retval;

        }


        /// <summary>
        /// Returns the Last-Modified time converted to UTC, or DateTime.MinValue when
        /// S3Rest.S3HeadRequest gives null or the header is absent. A header DateTimeOffset.Parse
        /// cannot read throws out of this method.
        /// </summary>
        public DateTime GetFileLastModifiedDate2(ICRSessionCredentials crSessionCredentials, string key)
        {

            DateTime retval = DateTime.MinValue;

            using (HttpWebResponse webResponse = S3Rest.S3HeadRequest(crSessionCredentials, key))
            {
                if (webResponse != null)
                {
                    string httpDate = webResponse.Headers["Last-Modified"];
                    if (httpDate != null)
                    {
                        DateTimeOffset dt = DateTimeOffset.Parse(httpDate);
                        retval = dt.UtcDateTime;
                    }

                    webResponse.Close();
                }
            }



            return retval;
        }
        /// <summary>
        /// Sets up connections so that only 10 connections to one domain are started at a time.
        /// </summary>
        public void SetupConnectionLimits()
        {  //Sets up number of http connections to have to s3 at one time. max should be 10
            // A process-wide static used by ServicePoint-based HTTP such as the HttpWebResponse
            // path in S3Rest; ServicePoints created before this call keep their earlier limit.
            ServicePointManager.DefaultConnectionLimit = 10;
        }

        public  ICRS3Client  GetICRS3Client(ICRSessionCredentials crSessionCredentials)
        {


            // Casts to the concrete CRSessionCredentials to reach its SDK credentials, so another
            // ICRSessionCredentials implementation throws InvalidCastException; the region is
            // fixed to us-east-1.
            return new CropRecordsPCL.S3.CRS3Client(new Amazon.S3.AmazonS3Client(((CRSessionCredentials)crSessionCredentials).SessionAWSCredentials, Amazon.RegionEndpoint.USEast1));

        }

        public  ICRSessionCredentials CreateNewSessionCredentials(string accessKeyId, string secretAccessKey, string sessionToken, DateTime expiration, string bucketName, string s3FolderName)
        {
            // Holds the key id, secret and token twice: wrapped in SessionAWSCredentials for
            // GetICRS3Client, and as plain strings that DownloadFileREST signs with by hand.
            return new CRSessionCredentials()
            {
                 SessionAWSCredentials= new Amazon.Runtime.SessionAWSCredentials(accessKeyId, secretAccessKey, sessionToken), 
                 Expiration = expiration,  
                 BucketName = bucketName,  
                 S3FolderName = s3FolderName,  
                 AccessKeyID = accessKeyId,  
                 SecretAccessKey = secretAccessKey,
                 SessionToken = sessionToken
            };

        }

    }
}
