/*
 * Makes blocking HTTP requests: text and byte downloads, a download to a file, and a JSON POST.
 * After a timeout, the text GET calls itself with one fewer retry, starting from a shared static
 * default. The byte GET collects the raw stream with the buffer-growing ReadToEnd at the end of
 * the class.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;

namespace CropRecordsPCL.Helper
{
    public class HTTP
    {

      /// <summary>
      /// Read on each call of the one-argument HttpGet, so a change applies to all later calls.
      /// </summary>
      public static int defaultHTTPGETRetries = 3;


        public static string HttpGet(string URI)
        {
            return HttpGet(URI, defaultHTTPGETRetries);
        }

        public static string HttpGet(string URI, int retriesRemaining)
        {
            // The count is total attempts. Starting from 3, three timeouts lead to a call with 0,
            // which throws before requesting, so at most three requests are made.
            if (retriesRemaining <= 0)
            {
                throw new Exception(TimeStamped.StringMessage("Ran out of retries."));
            }

            try
            {
                WebClient client = new WebClient();

                client.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                Stream data = client.OpenRead(URI);
                StreamReader reader = new StreamReader(data);
                string returnValue = reader.ReadToEnd();
                data.Close();
                reader.Close();
                return returnValue;

            }
            catch (Exception error2)
            {
                //The ongoing issue, it seems, is that if a connection to a webserver sits around too long, perhaps waiting for a file,
                //when the response comes back the firewall, hardware or otherwise, has closed the connection and so the error. It might be a temporary thing.
                if (error2.Message.Contains("The operation has timed out"))
                {
                    Helper.Delay.ThreadedDelay(30); //wait 30s. 
                    return HttpGet(URI, retriesRemaining - 1); //try again.
                }
                else
                {

                    // Only messages containing the exact timeout text are retried; any other
                    // failure is logged with this method's name and rethrown.
                    TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": Error with HTTP GET. " + error2.Message);
                    throw;
                }
            }
        }

        public static bool HttpGetToFileBinaryMode(string url, string saveAsFilename)
        {
            try
            {
                using (var client = new WebClient())
                {
                    client.DownloadFile(url, saveAsFilename);
                }

                return true;
            }
            catch
            {
                // Any failure is swallowed and reported only as false.
                return false;
            }
        }




        public static HttpResponseMessage HttpPost(string url, string data)
        {
            var handler = new HttpClientHandler() { AutomaticDecompression = System.Net.DecompressionMethods.Deflate | System.Net.DecompressionMethods.GZip };


            using (HttpClient httpClient = new HttpClient(handler))
            {
                var content = new StringContent(data, Encoding.UTF8, "application/json");

                // Blocks until the response arrives. PostAsync by default completes only after the
                // body is buffered, so the body stays readable after the client is disposed. Error
                // statuses are returned, not thrown.
                var synchronousResult = httpClient.PostAsync(url, content).Result;

                return synchronousResult;
            }
        }

        public static byte[] HttpGetBytes(string URI)
        {
            try
            {
                WebClient client = new WebClient();
                client.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                Stream data = client.OpenRead(URI);
                StreamReader reader = new StreamReader(data);

                byte[] buffer = ReadToEnd(data);
                data.Close();
                reader.Close();
              
                return buffer;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static string HttpGetString(string URI)
        {
            try
            {
                var buffer = HttpGetBytes(URI);
                // Encoding.Default is UTF-8 on .NET Core and later but the ANSI code page on .NET
                // Framework, so the decoding depends on the runtime.
                var returnValue = Encoding.Default.GetString(buffer);
                return returnValue;
            }
            catch(Exception)
            {
               throw;
            }
        }


// https://stackoverflow.com/a/49597616
public static byte[] ReadToEnd(System.IO.Stream stream)
        {
        
            // A seekable stream is read from the start and restored to its old position in
            // finally; a non-seekable stream is read from where it stands.
            long originalPosition = 0;

            if (stream.CanSeek)
            {
                originalPosition = stream.Position;
                stream.Position = 0;
            }

            try
            {
                byte[] readBuffer = new byte[4096];

                int totalBytesRead = 0;
                int bytesRead;

                while ((bytesRead = stream.Read(readBuffer, totalBytesRead, readBuffer.Length - totalBytesRead)) > 0)
                {
                    totalBytesRead += bytesRead;

                    // When the buffer is full, one byte is probed to tell a stream that ended
                    // exactly at the limit from a longer one. If more data exists, the buffer
                    // doubles and keeps the probe byte. A 5000-byte stream fills 4096 bytes, grows
                    // to 8192 holding 4097, then reads the last 903.
                    if (totalBytesRead == readBuffer.Length)
                    {
                        int nextByte = stream.ReadByte();
                        if (nextByte != -1)
                        {
                            byte[] temp = new byte[readBuffer.Length * 2];
                            Buffer.BlockCopy(readBuffer, 0, temp, 0, readBuffer.Length);
                            Buffer.SetByte(temp, totalBytesRead, (byte)nextByte);
                            readBuffer = temp;
                            totalBytesRead++;
                        }
                    }
                }

                byte[] buffer = readBuffer;
                // The buffer is trimmed unless it is exactly full, so a 4096-byte stream returns
                // the working buffer itself and an empty stream returns an empty array.
                if (readBuffer.Length != totalBytesRead)
                {
                    buffer = new byte[totalBytesRead];
                    Buffer.BlockCopy(readBuffer, 0, buffer, 0, totalBytesRead);
                }
                return buffer;
            }
            finally
            {
                if (stream.CanSeek)
                {
                    stream.Position = originalPosition;
                }
            }
        }
    }
}
