using BitFaster.Caching.Lru;
using CropRecordsPCL.ServerConnection;
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;

namespace DalbeZo.Helper;

//basically sits between the UI/rest for fetching images and the S3 bucket to reduce number of api calls and
//speed loading by caching
internal static class S3ImageCache
{
    private static readonly ConcurrentTLru<string, BitmapSource> cache =
        new(
            capacity: CacheCapacity,
            timeToLive: TimeSpan.FromMinutes(CacheMinutesToLive)
        );

    private static readonly ConcurrentTLru<string, Image> rawImageCache =
    new(
        capacity: CacheCapacity,
        timeToLive: TimeSpan.FromMinutes(CacheMinutesToLive)
    );

    //how many image items to cache
    private const int CacheCapacity = 50;
    //how long do we cache for
    private const int CacheMinutesToLive = 5;

    public static async Task<BitmapSource> TryGetImage(MELLAREXServerConnection serverConnection, string bucketName, string imagePath)
    {
        // The key is bucket and path joined with no separator, so different splits of the same
        // combined text share an entry.
        if (!cache.TryGet(bucketName + imagePath, out var bitmapSource))
        {
            // The URL request is outside the try, so its failures reach the caller instead of
            // becoming null.
            var result = await GetFileDownloadUrlRequest.SyncGetFileDownloadUrl(serverConnection, bucketName, imagePath);

            try
            {
                bitmapSource = ImageSourceHelper.LoadBitmapSourceFromURI(result.Result.FileDownloadURL);

                // A null from a failed load is cached too, so that image returns null until the
                // entry expires.
                cache.AddOrUpdate(bucketName + imagePath, bitmapSource);
            }
            catch (Exception)
            {
                //if the image doesn't exist on disk return null - the ui can handle null and just not display an image. This should be rare/unusual.
                bitmapSource = null;
            }
        }
        return bitmapSource;
    }

    public static async Task<Image> TryGetRawImage(MELLAREXServerConnection serverConnection, string bucketName, string imagePath)
    {
        // Cached Image objects are shared between callers; disposing one breaks it for every later
        // hit.
        if (rawImageCache.TryGet(bucketName + imagePath, out var img))
        {
            return img;
        }

        var result = await GetFileDownloadUrlRequest.SyncGetFileDownloadUrl(serverConnection, bucketName, imagePath);

        try
        {
            img = await ImageSourceHelper.LoadRawImageFromURIAsync(result.Result.FileDownloadURL);

            // A failed download gives null, which is cached just like a real image.
            rawImageCache.AddOrUpdate(bucketName + imagePath, img);
        }
        catch (Exception)
        {
            //if the image doesn't exist on disk return null - the ui can handle null and just not display an image. This should be rare/unusual.
            img = null;
        }

        return img;
    }
}
