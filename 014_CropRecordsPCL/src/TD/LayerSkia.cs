using Newtonsoft.Json;
using SkiaSharp;
using System;

namespace CropRecordsPCL.TD
{
    public class LayerSkia : UrhoSkiaBase
    {
        private bool isDisposed;

        public LayerSkia(string layerPath, uint layerOpacity, SKColor sceneBackColor)
        {
            Layer layer = new Layer(layerPath, layerOpacity, sceneBackColor, double.MinValue, double.MaxValue, double.MaxValue, double.MinValue);
            TextureImage = layer.TextureImage.CreateSKBitmap();

            LegendImage = layer.LegendImage.CreateSKBitmap();

            CopyrightImage = layer.CopyrightImage.CreateSKBitmap();

            // The bounds are copied from the Layer after it has loaded, and the bounding box below
            // is built from these same four values.
            LatitudeNorth = layer.LatitudeNorth;
            LatitudeSouth = layer.LatitudeSouth;
            LongitudeWest = layer.LongitudeWest;
            LongitudeEast = layer.LongitudeEast;
            IsUTM = layer.IsUTM;

            Opacity = layer.Opacity;

            // The box takes north, south, west and east in that order.
            BoundingBox = new QuadModelBoundingBox(LatitudeNorth, LatitudeSouth, LongitudeWest, LongitudeEast);
        }

        public QuadModelBoundingBox BoundingBox { get; }

        public SKBitmap TextureImage { get; }

        public SKBitmap LegendImage { get; }

        public SKBitmap CopyrightImage { get; }

        public double TextureFileMaxLatUTM { get; }

        public double TextureFileMinLatUTM { get; }

        public double TextureFileMaxLonUTM { get; }

        public double TextureFileMinLonUTM { get; }

        public double LatitudeNorth { get; }

        public double LatitudeSouth { get; }

        public double LongitudeWest { get; }

        public double LongitudeEast { get; }

        public bool IsUTM { get; }

        public uint Opacity { get; }

        /// <summary>
        /// Returns null for null bytes or for a decode that throws, unless createDefaultOnFailure
        /// asks for the dummy bitmap instead.
        /// </summary>
        private SKBitmap GetBitmapFromBytes(byte[] textureBytes, bool createDefaultOnFailure = false)
        {
            SKBitmap bitmap = null;
            if (textureBytes != null)
            {
                try
                {
                    bitmap = SKBitmap.Decode(textureBytes);
                }
                catch (Exception)
                {
                    if (createDefaultOnFailure)
                    {
                        bitmap = DummyImageCreator.InitializeDummySKBitmap();
                    }
                    else
                    {
                        bitmap?.Dispose();
                        bitmap = null;
                    }
                }
            }
            else if (createDefaultOnFailure)
            {
                bitmap = DummyImageCreator.InitializeDummySKBitmap();
            }

            return bitmap;
        }

        ~LayerSkia()
        {
            Dispose(false);
        }

        /// <summary>
        /// The bitmaps are disposed only on an explicit Dispose; the finalizer path just marks the
        /// object as disposed and defers to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                if (disposing)
                {
                    TextureImage?.Dispose();
                    LegendImage?.Dispose();
                    CopyrightImage?.Dispose();
                }

                isDisposed = true;
                base.Dispose(disposing);
            }
        }
    }
}
