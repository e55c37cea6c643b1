/*
 * One tile of a lazily grown map tile pyramid. Each node owns a Quad for tile (X, Y) at Level,
 * downloads its image on demand and creates four child tiles when the view overlaps it. QueryQuads
 * drives everything: it starts downloads, builds bitmaps from finished ones and chooses which
 * nodes to render, falling back to this tile until all four children are loaded. Downloads run on
 * background tasks that publish through the volatile tilePath and the Interlocked flags, capped by
 * a static counter. ReleaseUnusedResources frees bitmaps not queried for 60 seconds, so they are
 * downloaded again when next needed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.Maps;

namespace CropRecordsPCL.TD
{
    public class TileTreeNode<T> : QuadTreeNode<T> where T : Quad, new()
    {
        /// <summary>
        /// Refreshed by QueryQuads and GenerateTileModel; ReleaseUnusedResources compares its age
        /// with a 60-second limit.
        /// </summary>
        public DateTime LastQueried { get; set; } = DateTime.UtcNow;

        public TileTreeNode(TileTreeOptions initializationOptions, int x, int y, int level)
            : base(new T())
        {
            this.initializationOptions = initializationOptions;

            Level = level;
            X = x;
            Y = y;
            // Level is passed as the zoom, so the box covers this tile.
            Value.BoundingBox = new QuadModelBoundingBox(X, Y, Level);
        }

        /// <summary>
        /// isLoadingTile marks a running load attempt, and isTileLoaded marks an attempt that was
        /// claimed or succeeded. Both are 0/1 flags changed only through Interlocked.
        /// </summary>
        private int isLoadingTile;
        private int isTileLoaded;
        private readonly TileTreeOptions initializationOptions;
        /// <summary>
        /// Written by the download task and read on the query path. Null means no usable image, and
        /// an empty string marks the root tile.
        /// </summary>
        private volatile string tilePath;
        /// <summary>
        /// Path the current Model was built from; it is compared with tilePath to detect a changed
        /// image.
        /// </summary>
        private volatile string loadedTilePath;
        /// <summary>
        /// A static field in a generic class, so one counter is shared by all nodes with the same
        /// T.
        /// </summary>
        private static volatile int activeTileDownloadCount;
        private IMapTileDownloader _mapTileDownloader;

        private bool IsTileImageLoaded
        {
            get
            {
                // A set path counts as loaded, including the root's empty one; a cleared (null)
                // path means it must be downloaded again.
                return tilePath != null;
            }
        }

        /// <summary>
        /// Children are added in one batch of four by CreateEmptySubNodes, so the count is either 0
        /// or 4.
        /// </summary>
        public bool HasSubNodes
        {
            get
            {
                return SubNodes.Count == 4;
            }
        }

        public int Level { get; set; }
        public int X { get; set; }
        public int Y { get; set; }

        /// <summary>
        /// Generate tile model from image data
        /// </summary>
        public void GenerateTileModel()
        {
            // A changed path drops the old Model so that it is rebuilt below from the new file.
            if (loadedTilePath != tilePath)
                Value.Model = null;

            if (Value.Model == null)
            {
                // tilePath serves as both name and source. For the root's empty path, the base
                // Quad builds a blank white bitmap.
                Value.Initialize(initializationOptions, tilePath, tilePath, Level);
                loadedTilePath = tilePath;
                LastQueried = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Query quads at indicated zoom center and depth.
        /// </summary>
        public override List<QuadTreeNode<T>> QueryQuads(PointF viewCenter, int queryDepth, float queryWidth, bool renderSubLevels = true)
        {
            LastQueried = DateTime.UtcNow;
            var rv = new List<QuadTreeNode<T>>();
            // Nodes deeper than queryDepth contribute nothing and start no downloads.
            if (Level <= queryDepth)
            {
                var zoomViewRectangles = GetViewRectangles(viewCenter, queryWidth);

                // Until the image arrives, this node returns nothing and only starts, or waits on,
                // a download; the next query tries again.
                if (IsTileImageLoaded)
                {
                    GenerateTileModel();
                    bool isOverlapping = false;
                    foreach (var rect in zoomViewRectangles)
                    {
                        // The view may be two rectangles when it wraps across ±180 longitude, and
                        // touching any one of them counts.
                        if (rect.IntersectsWith(Value.Bounds))
                        {
                            isOverlapping = true;
                            break;
                        }
                    }

                    if (isOverlapping)
                    {
                        if (!HasSubNodes)
                        {
                            CreateEmptySubNodes();
                        }
                        var count = 0;

                        // IsLoaded is read before the child's own query. A child that builds its
                        // model during this call therefore only counts on the next query.
                        foreach (TileTreeNode<T> t in SubNodes)
                        {
                            if (t.Value.IsLoaded())
                                count++;
                            rv.AddRange(t.QueryQuads(viewCenter, queryDepth, queryWidth, renderSubLevels));
                        }

                        // Unless all four children already had bitmaps and returned something,
                        // their results are discarded and this coarser tile covers the area
                        // instead. With renderSubLevels false, only a node at exactly queryDepth
                        // is returned.
                        if ((count < 4) || rv.Count == 0)
                        {
                            rv.Clear();
                            if (renderSubLevels || Level == queryDepth)
                                rv.Add(this);
                        }
                    }
                    else
                    {
                        // A loaded tile outside the view is still returned.
                        if (renderSubLevels || Level == queryDepth)
                            rv.Add(this);
                    }
                }
                else
                {
                    LoadTileImage();
                }
            }
            return rv;
        }

        public override void ReleaseUnusedResources()
        {
            if (Value.Model != null)
            {
                // 60 seconds expressed in ticks; a LastQueried older than that releases the
                // bitmap.
                if (DateTime.UtcNow.Ticks - LastQueried.Ticks > TimeSpan.TicksPerSecond * 60)
                {
                    Value.ReleaseResources();

                    // Clearing the path and the loaded flag makes the next query download the tile
                    // again.
                    tilePath = null;
                    Interlocked.Exchange(ref isTileLoaded, 0);
                }
            }

            // Children are visited whether or not this node had a bitmap.
            foreach (QuadTreeNode<T> t in SubNodes)
                ((TileTreeNode<T>)t).ReleaseUnusedResources();
        }

        public override void ReleaseResources()
        {
            if (Value.Model != null)
            {
                // MinValue makes the age test in ReleaseUnusedResources pass, which forces the
                // release; that call also walks the subtree.
                LastQueried = DateTime.MinValue;
                ReleaseUnusedResources();
                tilePath = null;
                Interlocked.Exchange(ref isTileLoaded, 0);
            }

            foreach (QuadTreeNode<T> t in SubNodes)
                ((TileTreeNode<T>)t).ReleaseResources();
        }

        private List<RectangleF> GetViewRectangles(PointF viewCenter, float queryWidth)
        {
            var rectangles = new List<RectangleF>();
            // Square of side queryWidth centred on viewCenter, in the same longitude and
            // negated-latitude units as Bounds.
            var queryRectangle = new RectangleF(new PointF(viewCenter.X - (queryWidth * 0.5f), viewCenter.Y - (queryWidth * 0.5f)), new SizeF(queryWidth, queryWidth));

            // A left edge past -180 is shifted by 360 so that it wraps around.
            if (queryRectangle.X < -180)
                queryRectangle.X += 360f;

            // A square crossing +180 is split in two. Example: centre X 170 with width 40 gives X
            // 150, so the parts are 150..180 (width 30) and -180..-170 (width 10). Centre -175
            // with width 20 first shifts from -185 to 175, then splits into 175..180 and
            // -180..-165.
            if (queryRectangle.X + queryWidth > 180)
            {
                var overlap = new RectangleF(new PointF(-180, queryRectangle.Y), new SizeF(queryRectangle.X + queryWidth - 180, queryRectangle.Size.Height));
                var minimized = new RectangleF(new PointF(queryRectangle.X, queryRectangle.Y), new SizeF(180 - queryRectangle.X, queryRectangle.Size.Height));
                rectangles.Add(minimized);
                rectangles.Add(overlap);
            }
            else
            {
                rectangles.Add(queryRectangle);
            }

            return rectangles;
        }

        private void LoadTileImage()
        {
            // A non-empty path means an image is already present.
            if (!String.IsNullOrWhiteSpace(tilePath))
                return;
            // Only one attempt per node runs at a time: the first caller swaps 0 to 1 and any
            // other caller returns.
            if (Interlocked.CompareExchange(ref isLoadingTile, 1, 0) != 0)
                return;
            if (Interlocked.CompareExchange(ref isTileLoaded, 1, 0) != 0)
                return;

            // The attempt counts itself before the limit check and goes ahead only if the count,
            // including itself, stays below 20.
            Interlocked.Increment(ref activeTileDownloadCount);
            if (activeTileDownloadCount < 20)
            {
                Task.Factory.StartNew(async () =>
                {
                    var path = String.Empty;
                    var isFileLoaded = false;
                    try
                    {
                        // The root tile is never downloaded; its empty path yields a plain bitmap.
                        if (X == 0 && Y == 0 && Level == 0)
                        {
                            isFileLoaded = true;
                            tilePath = "";
                            return;
                        }

                        // Load tile image
                        var task = _mapTileDownloader.GetTile(X, Y, Level);
                        path = await task;
                        // Only an existing, non-empty file is accepted as the tile image.
                        if (task.IsCompleted && !String.IsNullOrWhiteSpace(path) && File.Exists(path) && (File.ReadAllBytes(path)).Length != 0)
                        {
                            tilePath = path;
                            isFileLoaded = true;
                        }

                        return;
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    finally
                    {
                        // After any failure or rejected file, the file is deleted when present and
                        // isTileLoaded is reset, so a later query retries.
                        if (!isFileLoaded)
                        {
                            if (!String.IsNullOrWhiteSpace(path) && File.Exists(path))
                            {
                                try
                                {
                                    File.Delete(path);
                                }
                                catch (Exception)
                                {
                                }
                            }
                            Interlocked.Exchange(ref isTileLoaded, 0);
                        }
                        // Runs in every case, freeing the node for another attempt and releasing
                        // its place in the shared count.
                        Interlocked.Exchange(ref isLoadingTile, 0);
                        Interlocked.Decrement(ref activeTileDownloadCount);
                    }
                });
            }
            else
            {
                // Over the limit: the increment is undone and both flags are cleared so that the
                // next query can try again.
                Interlocked.Decrement(ref activeTileDownloadCount);
                Interlocked.Exchange(ref isTileLoaded, 0);
                Interlocked.Exchange(ref isLoadingTile, 0);
            }
        }

        /// <summary>
        /// Sets the downloader here and on every existing descendant; new children get it from
        /// CreateEmptySubNodes.
        /// </summary>
        public void SetMapTileDownloader(IMapTileDownloader mapTileDownloader)
        {
            _mapTileDownloader = mapTileDownloader;
            foreach (QuadTreeNode<T> t in SubNodes)
                ((TileTreeNode<T>)t).SetMapTileDownloader(_mapTileDownloader);
        }

        private void CreateEmptySubNodes()
        {
            // Children are the four tiles at Level + 1 inside this one, in the order (2X,2Y),
            // (2X+1,2Y), (2X,2Y+1), (2X+1,2Y+1). For example, tile (3,5) at level 4 yields (6,10),
            // (7,10), (6,11) and (7,11) at level 5.
            SubNodes.Add(new TileTreeNode<T>(initializationOptions, X * 2, Y * 2, Level + 1));
            SubNodes.Add(new TileTreeNode<T>(initializationOptions, X * 2 + 1, Y * 2, Level + 1));
            SubNodes.Add(new TileTreeNode<T>(initializationOptions, X * 2, Y * 2 + 1, Level + 1));
            SubNodes.Add(new TileTreeNode<T>(initializationOptions, X * 2 + 1, Y * 2 + 1, Level + 1));
            // Passes the downloader down so that the new children can load their own images.
            SetMapTileDownloader(_mapTileDownloader);
        }
    }
}
