/*
 * Hands out temporary file-cache session credentials and reuses them until they are within two
 * hours of expiring. When renewal is due, it requests fresh values from the server connection and
 * builds a credentials object from them through the S3 helper. A one-slot semaphore wraps both the
 * expiry check and the fetch, so concurrent callers wait and then read whatever the first caller
 * stored.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.S3;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.FileSync;

[SRDISingleton]
public class CredentialsManager
{
    private readonly MELLAREXServerConnection? _serverConnection;
    private readonly ICRS3? _crS3;
    private ICRSessionCredentials? crSessionCredentials;

    // Prevents multiple simultaneous credential requests.
    // A mutex cannot be held across an await, so a semaphore is used instead.
    private readonly SemaphoreSlim semaphoreSlim;
    
    public CredentialsManager(MELLAREXServerConnection serverConnection, ICRS3 crS3)
    {
        this._serverConnection = serverConnection;
        this._crS3 = crS3;
        semaphoreSlim = new SemaphoreSlim(1, 1);
    }

    public async Task<ICRSessionCredentials?> GetFileCacheReadCredentials(CancellationToken cancellationToken)
    {
        ICRSessionCredentials? retval = null;
        
        // Because the check and the fetch both sit inside the lock, a caller queued here sees
        // credentials just stored by the one ahead of it instead of fetching again.
        await semaphoreSlim.WaitAsync().ConfigureAwait(false);
        try
        {
            if (CredentialsNeedRenewed())
            {
                var newCreds = await GetCRSessionCredentials_FileCache(cancellationToken).ConfigureAwait(false);
                // A failed fetch stores null, so the next call finds no credentials and tries the
                // server again.
                this.crSessionCredentials = newCreds;
            }

            retval = this.crSessionCredentials;
        }
        finally
        {
            semaphoreSlim.Release();
        }
        
        return retval;
    }

    private bool CredentialsNeedRenewed()
    {
        if (crSessionCredentials == null)
        {
            return true;
        }
        
        // The renewal window is two hours before expiry against local time: credentials expiring
        // at 14:00 are replaced by any call made from 12:00 onward.
        return crSessionCredentials.Expiration < DateTime.Now.AddHours(2);
    }
    
    /// <summary>
    /// Calling this directly skips both the cache and the lock. It returns null when the request
    /// yields nothing or reports errors.
    /// </summary>
    public async Task<ICRSessionCredentials?> GetCRSessionCredentials_FileCache(
        CancellationToken cancellationToken)
    {
        ICRSessionCredentials? retval = null;

        var credentialResult =
            await GetFileSyncCacheTempCredentialsRequest
                .GetFileSyncCacheTempCredentials(_serverConnection!, cancellationToken).ConfigureAwait(false);
        if (credentialResult != null && credentialResult.Errors == false)
        {
            var result = credentialResult.Result;
            retval = this._crS3!.CreateNewSessionCredentials(result.AccessKeyId, result.SecretAccessKey,
                result.SessionToken,
                result.Expiration, result.BucketName, result.S3FolderName);
        }

        return retval;
    }
}
