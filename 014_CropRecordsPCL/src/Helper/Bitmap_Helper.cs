/*
 * Loads images with SkiaSharp, turns some encoded orientations upright, scales or crops images to
 * a requested box, writes JPEG or PNG files and compares images pixel by pixel. The
 * CopyToTemporaryFileResized methods decode the source through GetSkBitmapFromFile, choose a
 * resize path from CRImageResizeMode and write the result as a quality-100 JPEG. The 2_ variant
 * hands each mode to a private SkBitmapResized helper and then to SaveBitMapToJpegFile. The
 * 2original variant does the same work inline with only two paths. Every method is static and
 * works only on its arguments.
 */
using SkiaSharp;

namespace CropRecordsPCL.Helper
{
	public static class Bitmap_Helper
	{
		/// <summary>
		/// Returns null when SkiaSharp finds no codec for the file. Only the BottomRight, RightTop
		/// and LeftBottom origins produce a new, turned bitmap; every other origin returns the
		/// decoded pixels as they are stored.
		/// </summary>
		public static SKBitmap GetSkBitmapFromFile(string filePath)
		{
			using (var inputStream = System.IO.File.OpenRead(filePath))
			{
				using (var inputSKStream = new SKManagedStream(inputStream))
				{
					using (var codec = SKCodec.Create(inputSKStream))
					{
						if (codec == null)
							return null;
						var orientedBitmap = SKBitmap.Decode(codec);

						var origin = codec.EncodedOrigin;

						switch (origin)
						{
						case SKEncodedOrigin.BottomLeft:
							// upside down
							return orientedBitmap;

						case SKEncodedOrigin.BottomRight:
							// rotated 180

							var canvasBottomRight = new SKBitmap(orientedBitmap.Width, orientedBitmap.Height);
							// Turning 180 degrees about the centre puts the stored top-left corner
							// at the bottom-right, and the result keeps the size of the decoded
							// image.
							using (var surface = new SKCanvas(canvasBottomRight))
							{
								surface.RotateDegrees(180f, orientedBitmap.Width / 2, orientedBitmap.Height / 2);
								surface.DrawBitmap(orientedBitmap.Copy(), 0, 0);
							}

							return canvasBottomRight;

						case SKEncodedOrigin.TopLeft:
							return orientedBitmap;

						case SKEncodedOrigin.LeftTop:
							return orientedBitmap;

						case SKEncodedOrigin.RightTop:
							// rotated 90 left

							var canvasBottom = new SKBitmap(orientedBitmap.Height, orientedBitmap.Width);
							// Width and height are swapped for the new bitmap, so a stored 4000 x
							// 3000 image becomes 3000 x 4000.
							using (var canvas = new SKCanvas(canvasBottom))
							{
								// A clockwise quarter turn alone maps pixel (x, y) to (-y, x), off
								// the left edge. Translating by the new width first gives
								// (newWidth - y, x), so the stored top-left corner lands at the
								// top-right.
								canvas.Translate(canvasBottom.Width, 0);
								canvas.RotateDegrees(90);
								canvas.DrawBitmap(orientedBitmap, 0, 0);
							}

							return canvasBottom;

						case SKEncodedOrigin.RightBottom:
							return orientedBitmap;

						case SKEncodedOrigin.LeftBottom:
							// Shifts down by the new height and turns 90 degrees counter-clockwise,
							// the opposite of the RightTop case.
							var canvasleft = new SKBitmap(orientedBitmap.Height, orientedBitmap.Width);
							using (var canvas = new SKCanvas(canvasleft))
							{
								// Maps stored pixel (x, y) to (y, newHeight - x), so the stored
								// top-left corner ends at the bottom-left.
								canvas.Translate(0, canvasleft.Height);
								canvas.RotateDegrees(-90);
								canvas.DrawBitmap(orientedBitmap, 0, 0);
							}

							return canvasleft;

						case SKEncodedOrigin.TopRight:
							return orientedBitmap;

						default:
							// normal 
							return orientedBitmap;
						}
					}
				}
			}
		}

		public static void SaveSKBitmapAsJPG(this SKBitmap skBitmap, string filepath, int quality = 100)
		{
			using (var outputStream = System.IO.File.OpenWrite(filepath))
			{
				using (var pixmap = skBitmap.Encode(SKEncodedImageFormat.Jpeg, quality))
				{
					pixmap.SaveTo(outputStream);
				}
			}
		}

		public static void SaveSKBitmapAsPNG(this SKBitmap skBitmap, string filepath, int quality = 100)
		{
			using (var outputStream = System.IO.File.OpenWrite(filepath))
			{
				using (var pixmap = skBitmap.Encode(SKEncodedImageFormat.Png, quality))
				{
					pixmap.SaveTo(outputStream);
				}
			}
		}

		public static SKBitmap ConvertBitmapToSKBitmap(System.Drawing.Bitmap bitmap)
		{
			using (var stream = new System.IO.MemoryStream())
			{
				// PNG keeps the pixels lossless and keeps alpha for the trip into SkiaSharp.
				bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
				// Save leaves the position at the end of the stream; without rewinding, Decode
				// would find no data to read.
				stream.Seek(0, System.IO.SeekOrigin.Begin);
				return SKBitmap.Decode(stream);
			}
		}

		/// <summary>
		/// Writes a quality-100 JPEG to destinationFilePath and returns that path. This also
		/// happens when the source could not be decoded and nothing was written; only an exception,
		/// which is logged, gives the empty string.
		/// </summary>
		public static string CopyToTemporaryFileResized2original_SkiaSharp(string sourceFilePath, string destinationFilePath,
			CropRecordsPCL.Reports.CRSizeLong maxSize, CRImageResizeMode resizeMode)
		{
			string temporaryFile = "";

			try
			{
				SKBitmap original = GetSkBitmapFromFile(sourceFilePath);

				if (original != null)
				{
					// Stays 1 when either side of maxSize is zero, and with 1 the image is written
					// unchanged.
					double scaleFactor = 1;
					SKBitmap modified = null;

					if (resizeMode == CRImageResizeMode.CenterZoomAndFill)
					{
						// The smaller ratio wins. For a 4000 x 2000 source and a 300 x 200 box,
						// bfit is 0.075 and hfit is 0.1, so scaleFactor is 0.075.
						if ((maxSize.Height != 0) & (maxSize.Width != 0))
						{
							double bfit = System.Convert.ToDouble(maxSize.Width) / System.Convert.ToDouble(original.Width);
							double hfit = System.Convert.ToDouble(maxSize.Height) / System.Convert.ToDouble(original.Height);

							//Is sensitive to outside target:
							if (bfit < hfit)
							{
								scaleFactor = bfit;
							}
							else
							{
								scaleFactor = hfit;
							}
						}

						// A factor below 1 means the source is larger than the box on at least one
						// side. Only then is a new bitmap of exactly the box size made; a source
						// that already fits is written as it is.
						if ((scaleFactor < 1))
						{
							var targetWidth = System.Convert.ToInt32(maxSize.Width);
							var targetHeight = System.Convert.ToInt32(maxSize.Height);

							modified = new SKBitmap(targetWidth, targetHeight);
							using (var surface = new SKCanvas(modified))
							{
								SKPaint whiteFillPaint = new SKPaint();
								whiteFillPaint.Style = SKPaintStyle.Fill;
								whiteFillPaint.Color = SKColors.White;
								// White is painted first, so transparent source pixels come out
								// white in the JPEG.
								surface.DrawRect(0, 0, targetWidth, targetHeight, whiteFillPaint);

								double aspectRatioOriginal = System.Convert.ToDouble(original.Width) / System.Convert.ToDouble(original.Height);
								double aspectRatioTarget = System.Convert.ToDouble(targetWidth) / System.Convert.ToDouble(targetHeight);

								int destStartWidthScaled = 0;
								int destStartHeightScaled = 0;
								int destWidthScaled = 0;
								int destHeightScaled = 0;

								// The source rectangle is cut to the box's aspect ratio, centred,
								// then stretched over the whole box. Here destStartHeightScaled
								// holds the crop height and destHeightScaled its top edge. For
								// 4000 x 2000 into 300 x 200 the ratios are 2 and 1.5, so the crop
								// is 3000 wide, starts at x = 500 and spans the full height.
								if (aspectRatioOriginal > aspectRatioTarget)
								{
									// crop on the left and right of the image
									destHeightScaled = 0;
									destStartHeightScaled = original.Height;

									destWidthScaled = System.Convert.ToInt32(System.Convert.ToDouble(original.Height) * aspectRatioTarget);

									destStartWidthScaled = (original.Width - destWidthScaled) / 2;
								}
								else if (aspectRatioOriginal < aspectRatioTarget)
								{
									// crop on the top and bottom of the image
									destStartWidthScaled = 0;
									destWidthScaled = original.Width;

									// For a 2000 x 4000 source into 300 x 200, the crop height is
									// 2000 / 1.5 = 1333 and its top edge is (4000 - 1333) / 2 =
									// 1333. That gives the rectangle 0, 1333, 2000, 2666.
									destStartHeightScaled = System.Convert.ToInt32(System.Convert.ToDouble(original.Width) / aspectRatioTarget);
									destHeightScaled = (original.Height - destStartHeightScaled) / 2;
								}
								else
								{
									// aspects are equal - copy the whole image
									destWidthScaled = original.Width;
									destStartHeightScaled = original.Height;
								}

								SKRect source = new SKRect(destStartWidthScaled, destHeightScaled, (destWidthScaled + destStartWidthScaled), (destStartHeightScaled + destHeightScaled));

								SKRect dest = new SKRect(0, 0, targetWidth, targetHeight);

								surface.DrawBitmap(original, source, dest);
							}
						}
					}
					else
					{
						// Every mode other than CenterZoomAndFill shrinks the whole image
						// proportionally to fit inside the box and never enlarges it.
						if ((maxSize.Height != 0) & (maxSize.Width != 0))
						{
							double bfit = System.Convert.ToDouble(maxSize.Width) / System.Convert.ToDouble(original.Width);
							double hfit = System.Convert.ToDouble(maxSize.Height) / System.Convert.ToDouble(original.Height);

							//Is sensitive to outside target:
							if (bfit < hfit)
							{
								// This bitmap is Wider than Tall
								// we will display at the width of the target or less
								scaleFactor = bfit;
							}
							else
							{
								// This bitmap Taller than Wide
								// we will display as tall as the target or less
								scaleFactor = hfit;
							}
						}

						if ((scaleFactor < 1))
						{
							// The casts truncate. For 4000 x 3000 into 800 x 800 the factor is
							// 0.2, giving 800 x 600.
							var width = (int)(original.Width * scaleFactor);
							var height = (int)(original.Height * scaleFactor);

							modified = new SKBitmap(width, height);
							using (var surface = new SKCanvas(modified))
							{
								SKPaint whiteFillPaint = new SKPaint();
								whiteFillPaint.Style = SKPaintStyle.Fill;
								whiteFillPaint.Color = SKColors.White;
								surface.DrawRect(0, 0, width, height, whiteFillPaint);

								SKRect source = new SKRect(
									0, 0,
									original.Width, original.Height);

								SKRect dest = new SKRect(0, 0, width, height);

								surface.DrawBitmap(original, source, dest);
							}
						}
					}

					if (modified != null)
					{
						using (var outputStream = System.IO.File.OpenWrite(destinationFilePath))
						{
							using (SKImage image = SKImage.FromBitmap(modified))
							{
								using (SKData encoded = image.Encode(SKEncodedImageFormat.Jpeg, 100))
								{
									encoded.SaveTo(outputStream);
								}
							}

							outputStream.Close();
						}
					}
					else
					{
						//original
						using (var outputStream = System.IO.File.OpenWrite(destinationFilePath))
						{
							using (SKImage image = SKImage.FromBitmap(original))
							{
								using (SKData encoded = image.Encode(SKEncodedImageFormat.Jpeg, 100))
								{
									encoded.SaveTo(outputStream);
								}
							}

							outputStream.Close();
						}
					}

					modified = null;
					original = null;
				}

				temporaryFile = destinationFilePath;
			}
			catch (System.Exception e)
			{
				NLog.LogManager.GetCurrentClassLogger().Error(e.ToString());
			}

			return temporaryFile;
		}


		/// <summary>
		/// Follows the same return rules as the method above. Each resize mode goes to its own
		/// helper, and a helper may hand back the decoded bitmap itself, which is then saved
		/// unchanged.
		/// </summary>
		public static string CopyToTemporaryFileResized2_SkiaSharp(string sourceFilePath, string destinationFilePath,
			CropRecordsPCL.Reports.CRSizeLong maxSize, CRImageResizeMode resizeMode)
		{
			string temporaryFile = "";

			try
			{
				SKBitmap main_SkBitmap = GetSkBitmapFromFile(sourceFilePath);

				if (main_SkBitmap != null)
				{
					SKBitmap resized_SkBitmap = null;

					if (resizeMode == CRImageResizeMode.CenterZoomAndFill)
					{
						resized_SkBitmap = SkBitmapResizedCenterZoomAndFill(maxSize, main_SkBitmap);
					}
					else if (resizeMode == CRImageResizeMode.FitInBoxShrinkDontExpand)
					{
						resized_SkBitmap = SkBitmapResizedFitInBox(maxSize, main_SkBitmap, false);
					}
					else if (resizeMode == CRImageResizeMode.FitInBoxShrinkAndExpand)
					{
						resized_SkBitmap = SkBitmapResizedFitInBox(maxSize, main_SkBitmap, true);
					}
					else
					{
						// Any mode not matched above falls back to proportional shrinking only.
						resized_SkBitmap = SkBitmapResizedNormal(maxSize, main_SkBitmap);
					}

					SaveBitMapToJpegFile(destinationFilePath, resized_SkBitmap);
				}

				temporaryFile = destinationFilePath;
			}
			catch (System.Exception e)
			{
				NLog.LogManager.GetCurrentClassLogger().Error(e.ToString());
			}

			return temporaryFile;
		}

		/// <summary>
		/// Shrinks proportionally so the whole image fits in maxSize. It returns the very same
		/// instance, not a copy, when the image already fits or maxSize has a zero side.
		/// </summary>
		private static SKBitmap SkBitmapResizedNormal(CropRecordsPCL.Reports.CRSizeLong maxSize, SKBitmap sourceSkBitMap)
		{
			double scaleFactor = 1;

			if ((maxSize.Height != 0) & (maxSize.Width != 0))
			{
				double bfit = System.Convert.ToDouble(maxSize.Width) / System.Convert.ToDouble(sourceSkBitMap.Width);
				double hfit = System.Convert.ToDouble(maxSize.Height) / System.Convert.ToDouble(sourceSkBitMap.Height);

				//Is sensitive to outside target:
				if (bfit < hfit)
				{
					scaleFactor = bfit;
				}
				else
				{
					scaleFactor = hfit;
				}
			}

			if (scaleFactor >= 1)
			{
				return sourceSkBitMap;
			}

			var width = (int)(sourceSkBitMap.Width * scaleFactor);
			var height = (int)(sourceSkBitMap.Height * scaleFactor);

			var modified = new SKBitmap(width, height);
			using (var surface = new SKCanvas(modified))
			{
				SKPaint whiteFillPaint = new SKPaint();
				whiteFillPaint.Style = SKPaintStyle.Fill;
				whiteFillPaint.Color = SKColors.White;
				surface.DrawRect(0, 0, width, height, whiteFillPaint);

				SKRect source = new SKRect(0, 0, sourceSkBitMap.Width, sourceSkBitMap.Height);

				SKRect dest = new SKRect(0, 0, width, height);

				// High filter quality sets how the pixels are resampled while the bitmap is drawn
				// into the smaller rectangle.
				SKPaint skPaintHQScaling = new SKPaint()
				{
					IsAntialias = false,
					FilterQuality = SKFilterQuality.High,
				};

				surface.DrawBitmap(sourceSkBitMap, source, dest, skPaintHQScaling);
			}
			return modified;
		}

		/// <summary>
		/// Crops the centre of the source to the aspect ratio of maxSize and stretches it to
		/// exactly maxSize, with the same rectangle rules as the inline version above. A source
		/// that already fits, or a zero side in maxSize, comes back as the same instance.
		/// </summary>
		private static SKBitmap SkBitmapResizedCenterZoomAndFill(CropRecordsPCL.Reports.CRSizeLong maxSize, SKBitmap sourceSkBitMap)
		{
			SKBitmap modified = null;
			double scaleFactor = 1;

			if ((maxSize.Height != 0) & (maxSize.Width != 0))
			{
				double bfit = System.Convert.ToDouble(maxSize.Width) / System.Convert.ToDouble(sourceSkBitMap.Width);
				double hfit = System.Convert.ToDouble(maxSize.Height) / System.Convert.ToDouble(sourceSkBitMap.Height);

				//Is sensitive to outside target:
				if (bfit < hfit)
				{
					scaleFactor = bfit;
				}
				else
				{
					scaleFactor = hfit;
				}
			}

			if ((scaleFactor < 1))
			{
				var targetWidth = System.Convert.ToInt32(maxSize.Width);
				var targetHeight = System.Convert.ToInt32(maxSize.Height);

				modified = new SKBitmap(targetWidth, targetHeight);
				using (var surface = new SKCanvas(modified))
				{
					SKPaint whiteFillPaint = new SKPaint();
					whiteFillPaint.Style = SKPaintStyle.Fill;
					whiteFillPaint.Color = SKColors.White;
					surface.DrawRect(0, 0, targetWidth, targetHeight, whiteFillPaint);

					double aspectRatioOriginal = System.Convert.ToDouble(sourceSkBitMap.Width) / System.Convert.ToDouble(sourceSkBitMap.Height);
					double aspectRatioTarget = System.Convert.ToDouble(targetWidth) / System.Convert.ToDouble(targetHeight);

					int destStartWidthScaled = 0;
					int destStartHeightScaled = 0;
					int destWidthScaled = 0;
					int destHeightScaled = 0;

					if (aspectRatioOriginal > aspectRatioTarget)
					{
						// crop on the left and right of the image
						destHeightScaled = 0;
						destStartHeightScaled = sourceSkBitMap.Height;

						destWidthScaled = System.Convert.ToInt32(System.Convert.ToDouble(sourceSkBitMap.Height) * aspectRatioTarget);

						destStartWidthScaled = (sourceSkBitMap.Width - destWidthScaled) / 2;
					}
					else if (aspectRatioOriginal < aspectRatioTarget)
					{
						// crop on the top and bottom of the image
						destStartWidthScaled = 0;
						destWidthScaled = sourceSkBitMap.Width;

						destStartHeightScaled = System.Convert.ToInt32(System.Convert.ToDouble(sourceSkBitMap.Width) / aspectRatioTarget);
						destHeightScaled = (sourceSkBitMap.Height - destStartHeightScaled) / 2;
					}
					else
					{
						// aspects are equal - copy the whole image
						destWidthScaled = sourceSkBitMap.Width;
						destStartHeightScaled = sourceSkBitMap.Height;
					}

					SKRect source = new SKRect(destStartWidthScaled, destHeightScaled, (destWidthScaled + destStartWidthScaled), (destStartHeightScaled + destHeightScaled));

					SKRect dest = new SKRect(0, 0, targetWidth, targetHeight);

					SKPaint skPaintHQScaling = new SKPaint()
					{
						IsAntialias = false,
						FilterQuality = SKFilterQuality.High,
					};

					surface.DrawBitmap(sourceSkBitMap, source, dest, skPaintHQScaling);
				}
			}
			else
			{
				return sourceSkBitMap;
			}

			return modified;
		}

		/// <summary>
		/// Always returns a new bitmap of exactly maxSize, with the whole source drawn centred on
		/// white and never cropped. expandToFit decides whether a source smaller than the box is
		/// enlarged until it touches the box or kept at its own size.
		/// </summary>
		private static SKBitmap SkBitmapResizedFitInBox(CropRecordsPCL.Reports.CRSizeLong maxSize, SKBitmap sourceSkBitMap, bool expandToFit)
		{
			SKBitmap modified = null;
			// SKRect takes float coordinates, so sizes and offsets stay float here rather than the
			// double used by the other helpers.
			float scaleFactor = 1;

			if ((maxSize.Height != 0) & (maxSize.Width != 0))
			{
				float bfit = System.Convert.ToSingle(maxSize.Width) / System.Convert.ToSingle(sourceSkBitMap.Width);
				float hfit = System.Convert.ToSingle(maxSize.Height) / System.Convert.ToSingle(sourceSkBitMap.Height);

				//Is sensitive to outside target:
				if (bfit < hfit)
				{
					// This bitmap is Wider than Tall
					// we will display at the width of the target or less
					scaleFactor = bfit;
				}
				else
				{
					// This bitmap Taller than Wide
					// we will display as tall as the target or less
					scaleFactor = hfit;
				}
			}

			// For 400 x 300 into 800 x 800, bfit is 2 and hfit 2.67, so the factor is 2 and the
			// size 800 x 600. A 1600 x 1200 source gets 0.5 and the same 800 x 600.
			var resizedWidth = System.Convert.ToSingle(sourceSkBitMap.Width) * scaleFactor;
			var resizedHeight = System.Convert.ToSingle(sourceSkBitMap.Height) * scaleFactor;

			// Without expansion a small source keeps its size: 400 x 300 stays 400 x 300 in an 800
			// x 800 box.
			if ((scaleFactor > 1) & (!expandToFit))
			{
				resizedWidth = sourceSkBitMap.Width;
				resizedHeight = sourceSkBitMap.Height;
			}

			var targetWidth = System.Convert.ToInt32(maxSize.Width);
			var targetHeight = System.Convert.ToInt32(maxSize.Height);

			modified = new SKBitmap(targetWidth, targetHeight);
			using (var surface = new SKCanvas(modified))
			{
				SKPaint whiteFillPaint = new SKPaint();
				whiteFillPaint.Style = SKPaintStyle.Fill;
				whiteFillPaint.Color = SKColors.White;
				surface.DrawRect(0, 0, targetWidth, targetHeight, whiteFillPaint);

				int sourceStartWidth = 0;
				int sourceStartHeight = 0;
				int sourceEndWidth = sourceSkBitMap.Width;
				int sourceEndHeight = sourceSkBitMap.Height;

				SKRect source = new SKRect(sourceStartWidth, sourceStartHeight, sourceEndWidth + sourceStartWidth, sourceEndHeight + sourceStartHeight);

				// The space left over is split evenly on both sides, and the clamp keeps each
				// offset at zero or more.
				float widthDifference = targetWidth - resizedWidth > 0 ? targetWidth - resizedWidth : 0f;
				float heightDifference = targetHeight - resizedHeight > 0 ? targetHeight - resizedHeight : 0f;

				float widthOffset = widthDifference / 2;
				float heightOffset = heightDifference / 2;

				// An 800 x 600 image in 800 x 800 gets offsets 0 and 100, so the rectangle is 0,
				// 100, 800, 700. The unexpanded 400 x 300 gets 200, 250, 600, 550.
				SKRect dest = new SKRect(widthOffset, heightOffset, widthOffset + resizedWidth, heightOffset + resizedHeight);

				SKPaint skPaintHQScaling = new SKPaint()
				{
					IsAntialias = false,
					FilterQuality = SKFilterQuality.High,
				};

				surface.DrawBitmap(sourceSkBitMap, source, dest, skPaintHQScaling);
			}

			return modified;
		}

		/// <summary>
		/// Decodes both files and compares their pixels. A null bitmap on either side yields false.
		/// </summary>
		public static bool SKBitmapContentsAreEqual(string filePath1, string filePath2)
		{
			using (var bitmap1 = SKBitmap.Decode(filePath1))
			{
				using (var bitmap2 = SKBitmap.Decode(filePath2))
				{
					return SKBitmapContentsAreEqual(bitmap1, bitmap2);
				}
			}
		}

		public static bool SKBitmapContentsAreEqual(SKBitmap image1, string filePath2)
		{
			using (var bitmap2 = SKBitmap.Decode(filePath2))
			{
				return SKBitmapContentsAreEqual(image1, bitmap2);
			}
		}

		/// <summary>
		/// Equal means the same width, the same height and the same SKColor at every index of
		/// Pixels. Matching sizes give both arrays the same length, so the loop stays in range for
		/// both.
		/// </summary>
		public static bool SKBitmapContentsAreEqual(SKBitmap image1, SKBitmap image2)
		{
			if ((image1 == null) || (image2 == null))
			{
				return false;
			}

			if ((image1.Width == image2.Width) && (image1.Height == image2.Height))
			{
				var pixels1 = image1.Pixels;
				var pixels2 = image2.Pixels;

				for (int i = 0; i < pixels1.Length; i++)
				{
					if (pixels1[i] != pixels2[i])
					{
						return false;
					}
				}

				// Images have the same content
				return true;
			}
			else
			{
				// Images have different dimensions
				return false;
			}
		}
		
		/// <summary>
		/// CopyToTemporaryFileResized2_SkiaSharp sends the bitmap for every resize mode through
		/// here, and it is written as a quality-100 JPEG.
		/// </summary>
		private static void SaveBitMapToJpegFile(string destinationFilePath, SKBitmap skBitmap)
		{
			using (var outputStream = System.IO.File.OpenWrite(destinationFilePath))
			{
				using (SKImage image = SKImage.FromBitmap(skBitmap))
				{
					using (SKData encoded = image.Encode(SKEncodedImageFormat.Jpeg, 100))
					{
						encoded.SaveTo(outputStream);
					}
				}

				outputStream.Close();
			}
		}
	}
}
