/*
 * Treats two bitmaps as equal when their width and height match and the MD5 checksums of their raw
 * pixel bytes agree. A dimension mismatch returns before any hashing.
 */
using SkiaSharp;

namespace CropRecordsPCL.Helper.SkiaSharp;

public static class SKBitmapComparison
{
	public static bool CompareToSKBitMaps(SKBitmap skBitmap1, SKBitmap skBitmap2)
	{
		if (skBitmap1.Width != skBitmap2.Width)
		{
			return false;
		}

		if (skBitmap1.Height != skBitmap2.Height)
		{
			return false;
		}

		var hash1 = MD5_Helper.MD5Checksum(skBitmap1.Bytes);
		var hash2 = MD5_Helper.MD5Checksum(skBitmap2.Bytes);

		return hash1 == hash2;
	}
}
