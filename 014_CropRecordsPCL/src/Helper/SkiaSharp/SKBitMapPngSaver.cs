using System.IO;
using SkiaSharp;

namespace CropRecordsPCL.Helper.SkiaSharp;

public class SKBitmapPngSaver : ISKBitmapPNGSaver
{
	/// <summary>
	/// Saves an SKBitmap to a png file at the specified path
	/// </summary>
	/// <param name="skBitMap">the SKBitmap to be saved</param>
	/// <param name="destinationFilePath">the destination path</param>
	/// <param name="quality">Quality from 0-100</param>
	/// <returns>whether the save attempt was a success</returns>
	public bool SaveSkBitMapAsPng(SKBitmap skBitMap, string destinationFilePath, int quality)
	{
		// FromBitmap can return null, for example for an empty bitmap, and SaveSkImageAsPng
		// handles that case.
		using var skImage = SKImage.FromBitmap(skBitMap);
		return SaveSkImageAsPng(skImage, destinationFilePath, quality);
	}

	/// <summary>
	/// Saves an SKImage to a png file at the specified path
	/// </summary>
	/// <param name="ski">the SKImage to be saved</param>
	/// <param name="destinationFilePath">the destination path</param>
	/// <param name="quality">Quality from 0-100</param>
	/// <returns>whether the save attempt was a success</returns>
	public bool SaveSkImageAsPng(SKImage ski, string destinationFilePath, int quality)
	{
		if (ski == null)
			return false;

		// PNG is lossless, so quality does not change the pixels.
		using var skData = ski.Encode(SKEncodedImageFormat.Png, quality);

		if (skData == null)
			return false;

		// FileMode.Create overwrites an existing file. Exceptions such as a missing directory or
		// denied access propagate instead of returning false.
		using var output = new FileStream(destinationFilePath, FileMode.Create);
		skData.SaveTo(output);

		return true;
	}
}
