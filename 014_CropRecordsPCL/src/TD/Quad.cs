/*
 * Base map tile or shape that owns a Skia bitmap in Model, plus its geographic box, caption, layer
 * and tag. Initialize fills Model from an image file path, or with a blank white 256x256 bitmap
 * when the path is empty. ReleaseResources and Dispose(true) free that bitmap. Setting BoundingBox
 * keeps Bounds, its rectangle form, in step, and changing State or Color calls the UpdateMaterial
 * hook.
 */
using SkiaSharp;
using System;
using System.Drawing;
using CropRecordsPCL.GIS;

namespace CropRecordsPCL.TD
{
    public class Quad : UrhoSkiaBase
    {
        private bool isDisposed;
        private QuadModelBoundingBox boundingBox;
        protected int state;
        protected int color;

        public int Level { get; set; }

        public string Name { get; set; }
        /// <summary>
        /// A quad counts as loaded as soon as Model holds any object.
        /// </summary>
        public virtual bool IsLoaded()
        {
            return Model != null;
        }

        public object Model { get; set; }
        public object Tag { get; set; }

        public PolygonPressedEvent PolygonPressedEvent { get; set; }

        public string Caption { get; set; }

        public string LayerName { get; set; }

        public int State
        {
            get { return state; }
            set
            {
                if (state != value)
                {
                    state = value;
                    UpdateMaterial();
                }
            }
        }

        public int Color
        {
            get { return color; }
            set
            {
                if (color != value)
                {
                    color = value;
                    UpdateMaterial();
                }
            }
        }

        /// <summary>
        /// Empty hook for subclasses; the State and Color setters call it only after an actual
        /// change.
        /// </summary>
        public virtual void UpdateMaterial()
        {
        }

        public virtual void ReleaseResources()
        {
            // Model is set to null before the bitmap is disposed, and ?. skips the dispose when
            // Model was already null.
            SKBitmap obj = (SKBitmap)Model;
            Model = null;
            obj?.Dispose();
        }

        /// <summary>
        /// source is cast straight to a string path. Name and level are stored before the bitmap is
        /// loaded.
        /// </summary>
        public virtual void Initialize(TileTreeOptions initializationOptions, string name, object source, int level)
        {
            Level = level;
            Name = name;
            Model = CreateModel((string)source);
        }

        private static SKBitmap CreateModel(string tilePath)
        {
            SKBitmap obj;
            // An empty or whitespace path yields a white 256x256 RGBA bitmap, for example for the
            // empty path TileTreeNode stores for its root tile.
            if (string.IsNullOrWhiteSpace(tilePath))
            {
                var skImageInfo = new SKImageInfo(256, 256, SKColorType.Rgba8888);
                obj = new SKBitmap(skImageInfo);
                obj.Erase(SKColors.White);
            }
            else
            {
                using (var memoryStream = new System.IO.MemoryStream())
                {
                    using (var fileStream = System.IO.File.OpenRead(tilePath))
                    {
                        // The whole file is copied into memory and rewound to position 0, so
                        // decoding starts at its first byte.
                        fileStream.CopyTo(memoryStream);
                        memoryStream.Position = 0;
                        var tileSKImageInfo = new SKImageInfo(256, 256, SKColorType.Rgba8888);
                        obj = SKBitmap.Decode(memoryStream, tileSKImageInfo);
                    }
                }
            }
            return obj;
        }

        public QuadModelBoundingBox BoundingBox
        {
            get { return boundingBox; }
            set
            {
                boundingBox = value;
                // Bounds is derived only here, so assigning BoundingBox is what keeps the two in
                // step.
                Bounds = boundingBox.GetRectangle();
            }
        }

        public RectangleF Bounds { get; set; }

        ~Quad()
        {
            Dispose(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (isDisposed)
                return;

            // Only an explicit Dispose frees the bitmap; the finalizer path skips that step.
            if (disposing)
            {
                ReleaseResources();
            }

            isDisposed = true;
            base.Dispose(disposing);
        }
    }
}
