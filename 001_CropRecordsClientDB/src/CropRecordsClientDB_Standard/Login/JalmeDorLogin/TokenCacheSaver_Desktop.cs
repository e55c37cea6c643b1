/*
 * Stores the login token cache as one file in a given directory, encrypted with Windows DPAPI
 * under machine scope. Reads and writes retry about once a second for up to a minute when the file
 * cannot be accessed, so a briefly locked file is retried rather than failing at once.
 * ReadAllBytes returns null when there is nothing usable, while WriteAllBytesAsync rejects empty
 * data.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using JalmeDor.Core.Login;
using System.Threading;
using System.Security.Cryptography;

namespace CropRecordsClientDB_Standard.Login.JalmeDorLogin
{
    public class TokenCacheSaver_Desktop : MELLAREXTokenCacheSaver
    {
        public string CacheFilePath { get; }

        public TokenCacheSaver_Desktop(string directoryPath)
        {
            // Only the exact empty string is rejected; a null directoryPath reaches Path.Combine,
            // which throws ArgumentNullException.
            if(directoryPath == "")
            {
                throw new Exception("SRTokenCacheToDisk Directory was not set");
            }
            CacheFilePath = Path.Combine(directoryPath, ".jalmedorcache.srbin");
        }
        public byte[] ReadAllBytes()
        {

            if (!File.Exists(CacheFilePath))
            {
                // A missing file means there is no cache yet, and this is reported as null rather
                // than as an error.
                return null;
            }

            var bytesFromFile = ReadFileWhenAvailable(CacheFilePath, TimeSpan.FromMinutes(1), 1000);
            try
            {
                // Decryption failures, such as from a corrupted file or one protected on another
                // machine, turn into null; a read that times out happens outside this try and
                // throws IOException.
                return ProtectedData.Unprotect(bytesFromFile, null, DataProtectionScope.LocalMachine);

            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public async Task WriteAllBytesAsync(byte[] bytesToWrite)
        {
            if (bytesToWrite == null || bytesToWrite.Length == 0)
            {
                throw new ArgumentException("Data to write cannot be null or empty.", nameof(bytesToWrite));
            }

            // Machine-scope protection ties the file to this computer rather than to the current
            // user.
            var whatToWrite = ProtectedData.Protect(bytesToWrite, null, DataProtectionScope.LocalMachine);
            // Runs synchronously despite the async signature: retries block the calling thread
            // with Thread.Sleep.
            WriteAllBytesWithRetry(CacheFilePath, whatToWrite, 1000, 60000);
        }

        private static byte[] ReadFileWhenAvailable(string filePath, TimeSpan timeout, int retryIntervalMilliseconds)
        {
            byte[] fileContent = null;
            DateTime startTime = DateTime.Now;
            // Example: with the one-minute timeout and the 1000 ms interval, a file that stays
            // locked is tried about 60 times before giving up.
            while (DateTime.Now - startTime < timeout)
            {
                try
                {
                    fileContent = File.ReadAllBytes(filePath);
                }
                catch (IOException)  // Handle the specific file-locked exception
                {
                    Thread.Sleep(retryIntervalMilliseconds);
                    continue;
                }

                break;
            }

            if (fileContent == null)
            {
                throw new IOException("Timeout reached, file is still locked.");
            }

            return fileContent;
        }

        public static void WriteAllBytesWithRetry(string cacheFilePath, byte[] bytesToWrite, int retryIntervalMilliseconds, int timeoutMilliseconds)
        {
            DateTime startTime = DateTime.Now;

            while (true)
            {
                try
                {
                    File.WriteAllBytes(cacheFilePath, bytesToWrite);
                    break;  // Exit the loop if the write operation succeeds
                }
                catch (IOException ioEx) when (IsFileLocked(ioEx))
                {
                    // Check if the timeout has been exceeded
                    if ((DateTime.Now - startTime).TotalMilliseconds > timeoutMilliseconds)
                    {
                        throw new TimeoutException($"Could not write to the file within the specified timeout of {timeoutMilliseconds}ms.", ioEx);
                    }

                    // IsFileLocked accepts every IOException, so any I/O failure on write is
                    // retried until 60000 ms have passed, then thrown wrapped in a
                    // TimeoutException.
                    Thread.Sleep(retryIntervalMilliseconds); // Wait before retrying
                }
            }
        }

        private static bool IsFileLocked(IOException ioEx)
        {
            return true;
        }
    }
}
