/*
 * Sends an authenticated HEAD request for an object key in the session's S3 bucket, signed with
 * the AWS Signature Version 2 scheme using temporary session credentials. Two extension methods on
 * ICRSessionCredentials build the same request and differ only in that the first sets KeepAlive.
 * Each returns the HttpWebResponse, or null if building, signing or sending throws. That includes
 * error status codes, which HttpWebRequest raises as WebException.
 */
using System;
using System.Text;
using CropRecordsPCL.Models;
using System.Net;
using System.Net.Http;
using CropRecordsPCL.FileSync;
using System.Runtime.CompilerServices;

namespace CropRecordsClientDB.FileSync
{
    public static class S3Rest
    {
        

       public static HttpWebResponse S3HeadRequest(this ICRSessionCredentials sessionCredentials, string key)
        {
            HttpWebResponse retval = null;
            try
            {
                string accessKey = sessionCredentials.AccessKeyID;
                string secretKey = sessionCredentials.SecretAccessKey;
                string bucketName = sessionCredentials.BucketName;

                System.DateTime currentDate = System.DateTime.UtcNow;
                // This is an RFC 1123 style date in the invariant culture, so day and month names
                // are English on any machine. The same string goes into the signed text and the
                // X-Amz-Date header, and the two must match exactly.
                string fecha = currentDate.ToString("ddd, dd MMM yyyy HH:mm:ss ", System.Globalization.CultureInfo.InvariantCulture) + "GMT";
                string resourcePath = "/" + bucketName + "/" + key;

                // We add the security token in the request
                string token = "x-amz-security-token:" + sessionCredentials.SessionToken;

                //And we have to include the token in the signature
                string clave = "x-amz-date:" + fecha;

                // The string to sign is the verb, then empty Content-MD5, Content-Type and Date
                // lines (the date travels in x-amz-date instead), then the amz headers in
                // lowercase, sorted order, then the /bucket/key resource. If any part differs from
                // what is actually sent, the server rejects the signature.
                string stringToSign = "HEAD" + "\n\n\n\n" + clave + "\n" + token + "\n" + resourcePath;

                System.Text.Encoding ae = new System.Text.UTF8Encoding();
                System.Security.Cryptography.HMACSHA1 signature = new System.Security.Cryptography.HMACSHA1();
                // The UTF-8 bytes of the secret key are the HMAC key. The Base64 of the SHA-1 MAC
                // becomes the signature in the Authorization value "AWS accessKey:signature".
                signature.Key = ae.GetBytes(secretKey);

                byte[] bytes = ae.GetBytes(stringToSign);
                string encodedCanonical = System.Convert.ToBase64String(signature.ComputeHash(bytes));

                // The key is appended as given, without URL encoding, so the URL path must equal
                // the resourcePath text that was signed.
                HttpWebRequest request = (HttpWebRequest)(WebRequest.Create("https://s3.amazonaws.com/" + bucketName + "/" + key));
                request.UserAgent = "dotnet";
                request.Headers.Add("x-amz-security-token", sessionCredentials.SessionToken);
                request.Headers.Add("X-Amz-Date", fecha);
                request.Headers.Add("Authorization", "AWS " + accessKey + ":" + encodedCanonical);
                request.Method = "HEAD";
                request.KeepAlive = true;
                // A missing object (404) or a refused signature (403) throws here and ends as
                // null, the same as a network failure. A returned response keeps its connection
                // until the caller disposes it.
                retval = (HttpWebResponse)request.GetResponse();



            }
            catch (Exception ex)
            {

            }

            return retval;
        }


        /// <summary>
        /// Builds the same signed HEAD request as S3HeadRequest, but leaves KeepAlive at
        /// HttpWebRequest's default.
        /// </summary>
        public static HttpWebResponse S3HeadRequestOld(this ICRSessionCredentials sessionCredentials, string key)
        {
            HttpWebResponse retval = null;
            try
            {


                string accessKey = sessionCredentials.AccessKeyID;
                string secretKey = sessionCredentials.SecretAccessKey;
                string bucketName = sessionCredentials.BucketName;

                System.DateTime currentDate = System.DateTime.UtcNow;
                string fecha = currentDate.ToString("ddd, dd MMM yyyy HH:mm:ss ", System.Globalization.CultureInfo.InvariantCulture) + "GMT";
                string resourcePath = "/" + bucketName + "/" + key;

                // We add the security token in the request
                string token = "x-amz-security-token:" + sessionCredentials.SessionToken;

                //And we have to include the token in the signature
                string clave = "x-amz-date:" + fecha;

                string stringToSign = "HEAD" + "\n\n\n\n" + clave + "\n" + token + "\n" + resourcePath;

                System.Text.Encoding ae = new System.Text.UTF8Encoding();
                System.Security.Cryptography.HMACSHA1 signature = new System.Security.Cryptography.HMACSHA1();
                signature.Key = ae.GetBytes(secretKey);

                byte[] bytes = ae.GetBytes(stringToSign);
                string encodedCanonical = System.Convert.ToBase64String(signature.ComputeHash(bytes));

                HttpWebRequest request = (HttpWebRequest)(WebRequest.Create("https://s3.amazonaws.com/" + bucketName + "/" + key));
                request.UserAgent = "dotnet";
                request.Headers.Add("x-amz-security-token", sessionCredentials.SessionToken);
                request.Headers.Add("X-Amz-Date", fecha);
                request.Headers.Add("Authorization", "AWS " + accessKey + ":" + encodedCanonical);
                request.Method = "HEAD";

                retval = (HttpWebResponse)request.GetResponse();
            }
            catch (Exception ex)
            {

            }

            return retval;
        }
    }

    
   
}
