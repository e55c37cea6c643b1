/*
 * Decodes an embedded resource from the given type's assembly into an SKBitmap, returning null
 * when no resource has that manifest name.
 */
namespace CropRecordsPCL.Helper.SkiaSharp;

public static class SKBitMapFromResource
{
	public static global::SkiaSharp.SKBitmap? LoadSKBitmapFromResource(string resourceID, Type assemblyMarkerType)
	{
		//enter resource types = [namespace].[file name]
		using var stream = assemblyMarkerType.Assembly.GetManifestResourceStream(resourceID);
		if (stream == null)
		{
			return null;
		}

		return global::SkiaSharp.SKBitmap.Decode(stream);
	}
}
