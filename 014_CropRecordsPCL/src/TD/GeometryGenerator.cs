/*
 * Turns a height grid into mesh data for rendering. CreateTrimmedGrid crops the grid to its
 * non-null cells plus a one-cell margin and converts heights from feet to meters. GenerateGeometry
 * then fills an interleaved vertex buffer, splits the cells into chunked index lists for the
 * terrain surface and for the side faces where valid cells meet null cells, and normalizes the
 * summed normals. Null cells are placed just below zero height, and the triangle tests sort cells
 * by the sign of each vertex height. Side faces get vertices of their own, appended after the grid
 * vertices, so their flat normals and lightmap coordinates leave the smoothly shaded surface
 * untouched.
 */
using System;
using System.Runtime.CompilerServices;
using CropRecordsPCL.GIS;

namespace CropRecordsPCL.TD {
    public static class GeometryGenerator {
        /// <summary>
        /// Scale from meters to scene units, applied to every vertex position and to the view box,
        /// so 1 m becomes 0.1 units. It is a mutable static, so changing it affects every later
        /// call.
        /// </summary>
        public static float MetersToUrhoUnits = 0.1f;

        // x, y, z, normals, texture coordinates
        public const uint VertexSize = 8;
        /// <summary>
        /// Source grid heights and the Zlo/Zhi bounds are multiplied by this; for example, 100 ft
        /// gives 30.48 m.
        /// </summary>
        public const double FeetToMeters = 0.3048;
        /// <summary>
        /// Used to derive the vertical scaling as 300 / (Zhi - Zlo) when the caller passes zero;
        /// for example, a 150 ft range gives a scaling of 2.
        /// </summary>
        private const float StandardVerticalHeight = 300;
        /// <summary>
        /// Height written for null cells. It is just below zero, so the Y &gt;= 0 and Y &lt; 0
        /// tests in the triangle code put these cells on the ocean side, and cells between valid
        /// and null heights become side faces.
        /// </summary>
        private const float NullValueRenderHeight = -0.00001f;
        /// <summary>
        /// Smallest normal component that selects a lightmap quadrant; normals whose X and Z
        /// components are both smaller fall through to the centre coordinate.
        /// </summary>
        private const float LightMapEpsilon = 0.1f;
        /// <summary>
        /// Computes the flat normal of one side triangle and writes it, with a lightmap coordinate
        /// chosen from the normal's direction, into the three vertices that
        /// indexData[indexStart..indexStart+2] reference. Those vertices must not be shared with
        /// other triangles, because their normal and texture slots are overwritten.
        /// </summary>
        private static void CalculateSideVertexLightMapCoordinates(float[] vertexData, uint[] indexData, int indexStart, SRVector3 point0, SRVector3 point1, SRVector3 point2) {
            // Cross product of the edges running from point1 to point2 and from point1 to point0,
            // so the winding of the three points decides which way the normal faces.
            SRVector3 normal = SRVector3.Cross(SRVector3.Normalize(point2 - point1), SRVector3.Normalize(point0 - point1));
            normal.Normalize();
            SRVector2 texCoords = new SRVector2();
            // The checks run X first, then Z, so a normal such as (0.5, 0, 0.8) takes the +X
            // coordinate (0.45, 0.45). Only normals with both |X| and |Z| at or below 0.1 get the
            // centre (0.5, 0.5).
            if (normal.X > LightMapEpsilon) {
                texCoords.X = 0.45f;
                texCoords.Y = 0.45f;

            } else if (normal.X < -LightMapEpsilon) {
                texCoords.X = 0.55f;
                texCoords.Y = 0.55f;
            } else if (normal.Z > LightMapEpsilon) {
                texCoords.X = 0.55f;
                texCoords.Y = 0.45f;
            } else if (normal.Z < -LightMapEpsilon) {
                texCoords.X = 0.45f;
                texCoords.Y = 0.55f;
            } else {
                texCoords.X = 0.5f;
                texCoords.Y = 0.5f;
            }
            // Slots 3-5 of each 8-float vertex hold the normal and slots 6-7 the texture
            // coordinate, so the lightmap value takes the place of any layer UV for these
            // vertices.
            for (int i = 0; i < 3; i++) {
                vertexData[indexData[indexStart + i] * VertexSize + 3] = normal.X;
                vertexData[indexData[indexStart + i] * VertexSize + 4] = normal.Y;
                vertexData[indexData[indexStart + i] * VertexSize + 5] = normal.Z;
                vertexData[indexData[indexStart + i] * VertexSize + 6] = texCoords.X;
                vertexData[indexData[indexStart + i] * VertexSize + 7] = texCoords.Y;
            }
        }
        /// <summary>
        /// Counts neighbouring cell pairs where one cell is null and the other is not, comparing
        /// each cell with the cell before it in both dimensions. Cells at index 0 of the first
        /// dimension are visited only as neighbours. Example: in a 2x2 grid where only [1,1] is
        /// null, both of its neighbours differ, giving 2. GenerateVertices uses the count to
        /// reserve room for side-face vertices.
        /// </summary>
        private static uint CountEdgeTransitions(float[,] gridArray) {
            uint edges = 0;
            for (int x = 1; x <= gridArray.GetUpperBound(0); x++) {
                for (int y = 1; y <= gridArray.GetUpperBound(1); y++) {
                    bool above = gridArray[x - 1, y] == GIS.MultiKMZExport.Utils.NullValue3D;
                    bool left = gridArray[x, y - 1] == GIS.MultiKMZExport.Utils.NullValue3D;
                    bool current = gridArray[x, y] == GIS.MultiKMZExport.Utils.NullValue3D;
                    if (current != above) {
                        edges++;
                    }
                    if (current != left) {
                        edges++;
                    }
                }
            }
            return edges;
        }
        /// <summary>
        /// Crops gridArray to the smallest box holding all non-null cells plus one cell on each
        /// side, and returns that box in real-world units: X from Xlo/Xres, Z from Ylo/Yres, and Y
        /// from Zlo/Zhi converted to meters. The second array dimension is read in reverse, so
        /// real-world Z step y corresponds to gridArray[x, upper - y]. Heights in the result are in
        /// meters; null cells, and margin cells outside the source, keep the null marker.
        /// </summary>
        public static void CreateTrimmedGrid(GIS.MultiKMZExport.GrdFile grid, float[,] gridArray, out float[,] trimmedGridArray, out SRBoundingBox realWorldBoundingBox) {
            var gridMin = new SRVector3((float)grid.Xlo, 0, (float)grid.Ylo);
            // Min starts at float.MaxValue and Max at float.MinValue in X and Z, so the first
            // non-null cell sets both. Y is taken straight from the grid's height range.
            realWorldBoundingBox = new SRBoundingBox(new SRVector3(float.MaxValue, (float)(grid.Zlo * FeetToMeters), float.MaxValue), new SRVector3(float.MinValue, (float)(grid.Zhi * FeetToMeters), float.MinValue));
            int xOffset, zOffset, xLength, zLength, x;
            for (x = 0; x <= gridArray.GetUpperBound(0); x++) {
                var g = new SRVector3();

                g.X = gridMin.X + (float)(x * grid.Xres);
                for (int y = 0; y <= gridArray.GetUpperBound(1); y++) {
                    g.Z = gridMin.Z + (float)(y * grid.Yres);
                    if (gridArray[x, gridArray.GetUpperBound(1) - y] != GIS.MultiKMZExport.Utils.NullValue3D) {
                        if (g.X < realWorldBoundingBox.Min.X) {
                            realWorldBoundingBox.Min.X = g.X;
                        }
                        if (g.X > realWorldBoundingBox.Max.X) {
                            realWorldBoundingBox.Max.X = g.X;
                        }
                        if (g.Z < realWorldBoundingBox.Min.Z) {
                            realWorldBoundingBox.Min.Z = g.Z;
                        }
                        if (g.Z > realWorldBoundingBox.Max.Z) {
                            realWorldBoundingBox.Max.Z = g.Z;
                        }
                    }
                }
            }
            // Widens the box by one cell on each side, which produces the null margin in the
            // trimmed grid.
            realWorldBoundingBox.Min.X -= grid.Xres;
            realWorldBoundingBox.Min.Z -= grid.Yres;
            realWorldBoundingBox.Max.X += grid.Xres;
            realWorldBoundingBox.Max.Z += grid.Yres;
            // Converts the widened box back to cell indices. Example: Xlo 0, Xres 10 and non-null
            // cells at x = 3..5 give a box of 20..60, so xOffset is 2, xLength is 6 and the
            // trimmed width is 5 cells.
            xOffset = (int)Math.Round((realWorldBoundingBox.Min.X - gridMin.X) / grid.Xres);
            zOffset = (int)Math.Round((realWorldBoundingBox.Min.Z - gridMin.Z) / grid.Yres);
            xLength = (int)Math.Round((realWorldBoundingBox.Max.X - gridMin.X) / grid.Xres);
            zLength = (int)Math.Round((realWorldBoundingBox.Max.Z - gridMin.Z) / grid.Yres);
            trimmedGridArray = new float[xLength - xOffset + 1, zLength - zOffset + 1];
            for (x = 0; x <= trimmedGridArray.GetUpperBound(0); x++) {
                for (int y = 0; y <= trimmedGridArray.GetUpperBound(1); y++) {
                    int sourceX = x + xOffset;
                    // Trimmed y counts upward in real-world Z, so it is mapped back through the
                    // reversed second dimension of the source and shifted by the Z offset.
                    int sourceY = gridArray.GetUpperBound(1) - y - zOffset;
                    float val;

                    // Only the one-cell margin lies outside the source grid and becomes NullValue.
                    if (sourceX >= 0 && sourceX <= gridArray.GetUpperBound(0) && sourceY >= 0 && sourceY <= gridArray.GetUpperBound(1)) {
                        val = gridArray[sourceX, sourceY];
                    } else {
                        val = GIS.MultiKMZExport.Utils.NullValue3D;
                    }
                    if (val == GIS.MultiKMZExport.Utils.NullValue3D) {
                        trimmedGridArray[x, y] = GIS.MultiKMZExport.Utils.NullValue3D;
                    } else {
                        // Converts feet to meters. The null marker is copied unconverted so that
                        // comparisons against it still hold.
                        trimmedGridArray[x, y] = (float)(val * GeometryGenerator.FeetToMeters);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the final mesh buffers from a trimmed grid in meters. calculatedVerticalScaling
        /// is computed and returned when passed in as zero, and reused otherwise. surfaceMeshes and
        /// sideMeshes hold one index array per chunk, and all of them index the same vertex buffer.
        /// </summary>
        public static void GenerateGeometry(float[,] gridArray, double gridXres, double gridYres, double gridZhi, double gridZlo, SRBoundingBox realWorldBoundingBox, bool isUTM, int utmZone, bool isNorthernHemisphere, CRBounds layerBounds, ref float calculatedVerticalScaling, out float[] vertexData, out SRBoundingBox viewBox, out uint[][] surfaceMeshes, out uint[][] sideMeshes) {
            GenerateVertices(gridArray, gridXres, gridYres, gridZhi, gridZlo, realWorldBoundingBox, isUTM, utmZone, isNorthernHemisphere, layerBounds, ref calculatedVerticalScaling, out vertexData, out uint vertexDataLocation, out viewBox);
            // Appends separated side-face vertices after the grid vertices and advances
            // vertexDataLocation past them. It must run before the resize below, which trims the
            // buffer to the floats actually written.
            GenerateTriangles(vertexData, ref vertexDataLocation, gridArray.GetUpperBound(0), gridArray.GetUpperBound(1), out surfaceMeshes, out sideMeshes);
            Array.Resize(ref vertexData, (int)vertexDataLocation);
            // Normals were summed per triangle in GenerateTriangles; this turns each sum into a
            // unit vector, so each surface vertex gets the average direction of its adjacent face
            // normals.
            NormalizeNormals(vertexData);

            // flip Z so that rotating the model displays the right side up
            float minZ = viewBox.Min.Z;
            // Vertex Z is written negated in GenerateVertices, so the box's Z range is mirrored;
            // for example, 0..50 becomes -50..0.
            float maxZ = viewBox.Max.Z;
            viewBox.Min = new SRVector3(viewBox.Min.X, viewBox.Min.Y, -maxZ);
            viewBox.Max = new SRVector3(viewBox.Max.X, viewBox.Max.Y, -minZ);
        }
        /// <summary>
        /// Emits two triangles per grid cell, with corners a=(z,x), b=(z,x+1), c=(z+1,x) and
        /// d=(z+1,x+1). Vertex index z*(maxZ+1)+x matches the layout of GenerateVertices. Cells
        /// whose triangles straddle zero height become side faces on duplicated vertices. Cells
        /// whose corners a, b and c are above zero and d is at or above zero become smooth surface
        /// triangles. All other cells are dropped.
        /// </summary>
        private static void GenerateTriangles(float[] vertexData, ref uint vertexDataLocation, int maxX, int maxZ, out uint[][] surfaceMeshes, out uint[][] sideMeshes) {
            // urho only supports 65535 vertices, so divide land into multiple chunks
            const int MAX_CHUNK_SIZE = 400;

            // Number of chunks per dimension. Example: maxX = 1000 gives 3 chunks and chunkWidth
            // (1000 + 2) / 3 = 334, so the last chunk covers 332 cells.
            int chunksX = (int)Math.Ceiling(maxX / (float)MAX_CHUNK_SIZE);
            int chunksZ = (int)Math.Ceiling(maxZ / (float)MAX_CHUNK_SIZE);
            int chunks = chunksX * chunksZ;

            int chunkWidth = (maxX + chunksX - 1) / chunksX;
            int chunkHeight = (maxZ + chunksZ - 1) / chunksZ;

            // Capacity per chunk, counted in indices: six per cell (two triangles of three), which
            // is the most that either a surface or a side cell emits. The arrays are trimmed to
            // their used length at the end.
            int triangleCount = chunkWidth * chunkHeight * 2 * 3;
            surfaceMeshes = new uint[chunks][];
            int[] surfaceMeshLocations = new int[chunks];

            sideMeshes = new uint[chunks][];
            int[] sideMeshLocations = new int[chunks];
            for (int i = 0; i < chunks; i++) {
                surfaceMeshes[i] = new uint[triangleCount];
                sideMeshes[i] = new uint[triangleCount];
            }

            for (int z = 0; z < maxX; z++) {
                for (int x = 0; x < maxZ; x++) {
                    // Chunks are numbered row by row along the first grid dimension, with chunksZ
                    // chunks per row.
                    int chunk = (z / chunkWidth) * chunksZ + (x / chunkHeight);
                    uint aIdx = (uint)((z) * (maxZ + 1) + x);
                    SRVector3 aVec = new SRVector3(vertexData[aIdx * VertexSize + 0], vertexData[aIdx * VertexSize + 1], vertexData[aIdx * VertexSize + 2]);

                    uint bIdx = (uint)((z) * (maxZ + 1) + x + 1);
                    SRVector3 bVec = new SRVector3(vertexData[bIdx * VertexSize + 0], vertexData[bIdx * VertexSize + 1], vertexData[bIdx * VertexSize + 2]);

                    uint cIdx = (uint)((z + 1) * (maxZ + 1) + x);
                    SRVector3 cVec = new SRVector3(vertexData[cIdx * VertexSize + 0], vertexData[cIdx * VertexSize + 1], vertexData[cIdx * VertexSize + 2]);

                    uint dIdx = (uint)((z + 1) * (maxZ + 1) + x + 1);
                    SRVector3 dVec = new SRVector3(vertexData[dIdx * VertexSize + 0], vertexData[dIdx * VertexSize + 1], vertexData[dIdx * VertexSize + 2]);

                    // A triangle counts as a side when its corner heights straddle zero, with at
                    // least one corner at or above zero and at least one below.
                    int sides = 0;

                    //check left polygon
                    if (aVec.Y >= 0 || bVec.Y >= 0 || cVec.Y >= 0) {
                        if (aVec.Y < 0 || bVec.Y < 0 || cVec.Y < 0) {
                            sides++;
                        }
                    }

                    //check right polygon
                    if (cVec.Y >= 0 || bVec.Y >= 0 || dVec.Y >= 0) {
                        if (cVec.Y < 0 || bVec.Y < 0 || dVec.Y < 0) {
                            sides++;
                        }
                    }

                    // Side cells get fresh copies of their corners, so the flat normals and
                    // lightmap coordinates written into them leave the shared, smoothly shaded
                    // grid vertices unchanged.
                    if (sides > 0) {
                        // create 4 new vertices for this face to ensure that it keeps it's sharp edges
                        var sideMesh = sideMeshes[chunk];
                        // Each side cell appends six vertices in all: these four plus two more
                        // below. This matches the six per transition reserved in GenerateVertices.
                        SeparateVertex(vertexData, aVec, ref vertexDataLocation, out aIdx);
                        SeparateVertex(vertexData, bVec, ref vertexDataLocation, out bIdx);
                        SeparateVertex(vertexData, cVec, ref vertexDataLocation, out cIdx);
                        SeparateVertex(vertexData, dVec, ref vertexDataLocation, out dIdx);

                        // When both triangles straddle zero, triangles c-b-a and d-b-c are
                        // emitted. b and c are copied again for the second triangle, because
                        // CalculateSideVertexLightMapCoordinates overwrites the normal of every
                        // vertex it touches.
                        if (sides == 2) {
                            sideMesh[sideMeshLocations[chunk]++] = cIdx;
                            sideMesh[sideMeshLocations[chunk]++] = bIdx;
                            sideMesh[sideMeshLocations[chunk]++] = aIdx;
                            CalculateSideVertexLightMapCoordinates(vertexData, sideMesh, sideMeshLocations[chunk] - 3, aVec, bVec, cVec);
                            SeparateVertex(vertexData, bVec, ref vertexDataLocation, out bIdx);
                            SeparateVertex(vertexData, cVec, ref vertexDataLocation, out cIdx);
                            sideMesh[sideMeshLocations[chunk]++] = dIdx;
                            sideMesh[sideMeshLocations[chunk]++] = bIdx;
                            sideMesh[sideMeshLocations[chunk]++] = cIdx;
                            CalculateSideVertexLightMapCoordinates(vertexData, sideMesh, sideMeshLocations[chunk] - 3, cVec, bVec, dVec);
                        } else if (sides == 1) {
                            // When one triangle straddles zero, the cell is split along the a-d
                            // diagonal instead, as d-b-a and a-c-d, with a and d copied again for
                            // the second triangle.
                            sideMesh[sideMeshLocations[chunk]++] = dIdx;
                            sideMesh[sideMeshLocations[chunk]++] = bIdx;
                            sideMesh[sideMeshLocations[chunk]++] = aIdx;
                            CalculateSideVertexLightMapCoordinates(vertexData, sideMesh, sideMeshLocations[chunk] - 3, aVec, bVec, dVec);
                            SeparateVertex(vertexData, aVec, ref vertexDataLocation, out aIdx);
                            SeparateVertex(vertexData, dVec, ref vertexDataLocation, out dIdx);
                            sideMesh[sideMeshLocations[chunk]++] = aIdx;
                            sideMesh[sideMeshLocations[chunk]++] = cIdx;
                            sideMesh[sideMeshLocations[chunk]++] = dIdx;
                            CalculateSideVertexLightMapCoordinates(vertexData, sideMesh, sideMeshLocations[chunk] - 3, dVec, cVec, aVec);
                        }
                    }
                    // ignore faces below ocean level
                    else if (aVec.Y > 0 && bVec.Y > 0 && cVec.Y > 0 && dVec.Y >= 0) {
                        uint[] surfaceMesh = surfaceMeshes[chunk];
                        // Surface triangles reuse the grid vertices, so neighbouring cells share
                        // them.
                        surfaceMesh[surfaceMeshLocations[chunk]++] = cIdx;
                        surfaceMesh[surfaceMeshLocations[chunk]++] = bIdx;
                        surfaceMesh[surfaceMeshLocations[chunk]++] = aIdx;
                        surfaceMesh[surfaceMeshLocations[chunk]++] = dIdx;
                        surfaceMesh[surfaceMeshLocations[chunk]++] = bIdx;
                        surfaceMesh[surfaceMeshLocations[chunk]++] = cIdx;

                        // Vertices a and b receive the normal of a-b-c, and c and d the normal of
                        // d-b-c. Summing these over all adjacent cells and normalizing later gives
                        // smooth shading.
                        SRVector3 leftNormal = SRVector3.Normalize(SRVector3.Cross(new SRVector3(bVec - dVec), new SRVector3(cVec - dVec)));
                        SRVector3 rightNormal = SRVector3.Normalize(SRVector3.Cross(new SRVector3(cVec - aVec), new SRVector3(bVec - aVec)));

                        // add normals to the vertex data (normalise later)
                        IncrementVertexNormal(vertexData, rightNormal, aIdx * VertexSize + 3);
                        IncrementVertexNormal(vertexData, rightNormal, bIdx * VertexSize + 3);
                        IncrementVertexNormal(vertexData, leftNormal, cIdx * VertexSize + 3);
                        IncrementVertexNormal(vertexData, leftNormal, dIdx * VertexSize + 3);
                    }
                }
            }

            // Trims each chunk's index arrays to the indices actually written, so a chunk with no
            // cells of a kind ends up with an empty array.
            for (int chunk = 0; chunk < chunks; chunk++) {
                Array.Resize(ref surfaceMeshes[chunk], surfaceMeshLocations[chunk]);
                Array.Resize(ref sideMeshes[chunk], sideMeshLocations[chunk]);
            }
        }

        /// <summary>
        /// Fills the start of the vertex buffer with one vertex per grid cell, first dimension
        /// outermost, so cell (x, y) becomes vertex x * (upper(1) + 1) + y. The view box spans the
        /// real-world box size in X and Z and the observed height range in Y. vertexDataLocation
        /// ends just past the grid vertices, which is where GenerateTriangles appends more.
        /// </summary>
        private static void GenerateVertices(float[,] gridArray, double gridXres, double gridYres, double gridZhi, double gridZlo, SRBoundingBox realWorldBoundingBox, bool isUTM, int utmZone, bool isNorthernHemisphere, CRBounds layerBounds, ref float calculatedVerticalScaling, out float[] vertexData, out uint vertexDataLocation, out SRBoundingBox viewBox) {
            // A zero scaling means none was supplied. For example, Zhi - Zlo = 150 gives 300 / 150
            // = 2.
            if (calculatedVerticalScaling == 0f) {
                calculatedVerticalScaling = StandardVerticalHeight / (float)(gridZhi - gridZlo);//calculate Y scale to make mountains a reasonable height
            } 
            var viewBoxMin = new SRVector3(0f, 0f, 0f);
            var viewBoxMax = new SRVector3((realWorldBoundingBox.Max - realWorldBoundingBox.Min) * MetersToUrhoUnits);
            // The Y bounds start inverted so that the first written height sets them.
            viewBoxMin.Y = float.MaxValue;
            viewBoxMax.Y = float.MinValue;
            viewBox = new SRBoundingBox(viewBoxMin, viewBoxMax);
            // X and Z of this origin are zero, so grid offsets start at zero. Its Y is replaced
            // before it is ever used.
            var viewPos = SRVectorD3.ToCRPoint3D(viewBox.Min);

            uint edgesPresent = CountEdgeTransitions(gridArray);
            uint numPoints = (uint)((gridArray.GetUpperBound(0) + 1) * (gridArray.GetUpperBound(1) + 1));
            // Room for every grid vertex plus six appended side vertices per counted null
            // transition, at eight floats each.
            vertexData = new float[(numPoints + edgesPresent * 6) * 8];
            vertexDataLocation = 0;

            var latLngUTMConverter = new LatLngUTMConverter();

            for (int x = 0; x <= gridArray.GetUpperBound(0); x++) {
                var g = viewPos;
                g.X += x * gridXres;
                for (int y = 0; y <= gridArray.GetUpperBound(1); y++) {
                    vertexData[vertexDataLocation++] = (float)(g.X * MetersToUrhoUnits);
                    // Null cells get the fixed sub-zero height and pull the box minimum down to
                    // it.
                    if (gridArray[x, y] == GIS.MultiKMZExport.Utils.NullValue3D) {
                        vertexData[vertexDataLocation++] = GeometryGenerator.NullValueRenderHeight;
                        viewBox.Min.Y = GeometryGenerator.NullValueRenderHeight;
                    } else {  
                        g.Y = gridArray[x, y] - (float)(gridZlo * FeetToMeters - 10 * 0.001);// ocean level has 10 mm offset to avoid rendering issues with the ocean layer
                        // Example: a height of 30.48 m with Zlo of 100 ft and scaling 2 gives
                        // (30.48 - 30.47) * 0.1 * 2 = 0.002.
                        g.Y *= (MetersToUrhoUnits * calculatedVerticalScaling);
                        vertexData[vertexDataLocation++] = (float)g.Y;
                        if (g.Y < viewBox.Min.Y) {
                            viewBox.Min.Y = (float)g.Y;
                        }
                        if (g.Y > viewBox.Max.Y) {
                            viewBox.Max.Y = (float)g.Y;
                        }
                    }
                    // Z uses the magnitude of the Y resolution and is stored negated, which is why
                    // GenerateGeometry mirrors the view box Z range.
                    g.Z = viewPos.Z + y * Math.Abs(gridYres);
                    vertexData[vertexDataLocation++] = -(float)(g.Z * MetersToUrhoUnits);
                    vertexDataLocation += 3; // leave space for normals, calculated later
                    // calculate long/lat for current location in the grid, calculate UV
                    if (layerBounds != null) { 
                        CRLatLon latLng;
                        // With isUTM set, the offset X and Z are passed to CRLatLon without
                        // conversion. Otherwise they are converted from UTM using the given zone
                        // and hemisphere.
                        if (isUTM) {
                            latLng = new CRLatLon(realWorldBoundingBox.Min.Z + g.Z, realWorldBoundingBox.Min.X + g.X);
                        } else {
                            latLng = latLngUTMConverter.convertUtmToLatLng(realWorldBoundingBox.Min.X + g.X, realWorldBoundingBox.Min.Z + g.Z, utmZone, isNorthernHemisphere);
                        }
                        var uv = GeometryHelperGeneric.GetUVAtRealWorldPositionYFlipped(latLng.Lon, latLng.Lat, layerBounds.Max.Y, layerBounds.Min.Y, layerBounds.MinX, layerBounds.MaxX);
                        vertexData[vertexDataLocation++] = uv.X;
                        // GetUVAtRealWorldPositionYFlipped returns V as 1 minus the fraction, so
                        // this undoes the flip: V ends up as (lat - south) / (north - south).
                        vertexData[vertexDataLocation++] = 1 - uv.Y;
                    } else {// if not, uv is irrelevant
                        // Without layer bounds, the UV slots keep the array's default of zero.
                        vertexDataLocation += 2; // skip UV
                    }
                }
            }
        }
        /// <summary>
        /// Adds a triangle normal into the normal slots starting at vertexDataOffset, which callers
        /// set to vertex index * VertexSize + 3. The sum is normalized later.
        /// </summary>
        public static void IncrementVertexNormal(float[] vertexData, SRVector3 triangleNormal, uint vertexDataOffset) {
            vertexData[vertexDataOffset + 0] += triangleNormal.X;
            vertexData[vertexDataOffset + 1] += triangleNormal.Y;
            vertexData[vertexDataOffset + 2] += triangleNormal.Z;
        }
        /// <summary>
        /// Normalizes the normal of every vertex in the buffer, appended side vertices included;
        /// those already hold unit normals from CalculateSideVertexLightMapCoordinates.
        /// </summary>
        private static void NormalizeNormals(float[] vertexData) {
            uint vertexDataLength = (uint)vertexData.Length / 8;
            for (uint i = 0; i < vertexDataLength; i++) {
                uint vertexDataOffset = i * 8 + 3;
                SRVector3 normals = new SRVector3(vertexData[vertexDataOffset + 0], vertexData[vertexDataOffset + 1], vertexData[vertexDataOffset + 2]);
                normals.Normalize();
                vertexData[vertexDataOffset + 0] = normals.X;
                vertexData[vertexDataOffset + 1] = normals.Y;
                vertexData[vertexDataOffset + 2] = normals.Z;
            }
        }
        /// <summary>
        /// Appends a copy of a position as a new vertex and returns its index. vertexDataLocation
        /// always advances in steps of 8, so the division is exact. The normal and texture slots
        /// are left at zero for the caller to fill.
        /// </summary>
        private static void SeparateVertex(float[] vertexData, SRVector3 vertexLocation, ref uint vertexDataLocation, out uint vertexId) {
            vertexId = vertexDataLocation / VertexSize;
            vertexData[vertexDataLocation++] = vertexLocation.X;
            vertexData[vertexDataLocation++] = vertexLocation.Y;
            vertexData[vertexDataLocation++] = vertexLocation.Z;
            vertexDataLocation += 5; // leave space for normals and texture map
        }
        /// <summary>
        /// Builds a single triangle strip over the grid, one column pair at a time. For each row
        /// where both vertices are at or above zero it emits a top/bottom index pair and adds face
        /// normals to those two vertices. Runs of valid rows are joined with repeated indices,
        /// which form zero-area triangles.
        /// </summary>
        private static void GenerateSurfaceTriangleStrip(float[] vertexData, int maxX, int maxZ, out uint[] indexData) {
            // Two indices per row plus two per column, with 2 * maxX more for the repeated
            // indices. The array is trimmed at the end.
            uint indexCount = (uint)((maxZ * 2 + 2) * maxX);
            indexData = new uint[indexCount + 2 * maxX]; // z-1 extra indices per chunk
            int outputLocation = 0;
            bool firstRun = true;
            for (int x = 0; x < maxX; x++) {
                bool first = false;
                for (int z = 0; z < maxZ; z++) {
                    int topIndex = (x + 1) * (maxZ + 1) + z;
                    uint topVecIndex = (uint)topIndex;
                    SRVector3 topVec = new SRVector3(vertexData[topVecIndex * VertexSize + 0], vertexData[topVecIndex * VertexSize + 1], vertexData[topVecIndex * VertexSize + 2]);

                    int bottomIndex = (x) * (maxZ + 1) + z;
                    uint bottomVecIndex = (uint)bottomIndex;
                    SRVector3 bottomVec = new SRVector3(vertexData[bottomVecIndex * VertexSize + 0], vertexData[bottomVecIndex * VertexSize + 1], vertexData[bottomVecIndex * VertexSize + 2]);
                    if (topVec.Y >= 0 && bottomVec.Y >= 0) {
                        SRVector3 topRightVec = new SRVector3(vertexData[(topVecIndex + 1) * VertexSize + 0], vertexData[(topVecIndex + 1) * VertexSize + 1], vertexData[(topVecIndex + 1) * VertexSize + 2]);
                        SRVector3 bottomRightVec = new SRVector3(vertexData[(bottomVecIndex + 1) * VertexSize + 0], vertexData[(bottomVecIndex + 1) * VertexSize + 1], vertexData[(bottomVecIndex + 1) * VertexSize + 2]);

                        SRVector3 leftNormal = SRVector3.Normalize(SRVector3.Cross(new SRVector3(bottomVec - topVec), new SRVector3(topRightVec - topVec)));
                        SRVector3 rightNormal = SRVector3.Normalize(SRVector3.Cross(new SRVector3(bottomRightVec - bottomVec), new SRVector3(topVec - bottomVec)));
                        IncrementVertexNormal(vertexData, leftNormal, topVecIndex * VertexSize + 3);
                        IncrementVertexNormal(vertexData, rightNormal, bottomVecIndex * VertexSize + 3);

                        // When a new run starts after an earlier one, its first index is repeated
                        // so the strip bridges the gap with zero-area triangles.
                        if (!first && !firstRun) {// additional vertex required
                            indexData[outputLocation++] = topVecIndex;
                        }
                        firstRun = false;
                        first = true;
                        indexData[outputLocation++] = topVecIndex;
                        indexData[outputLocation++] = bottomVecIndex;
                    } else {
                        if (first) {// additional line break required
                            // The index slot is taken before the right side is read, so
                            // outputLocation - 2 points at the last index written. The run's final
                            // bottom index is therefore repeated to close it.
                            indexData[outputLocation++] = indexData[outputLocation - 2];
                            first = false;
                        }
                    }
                }
                // Same closing step for a run that reaches the end of the column.
                if (first) {// additional line break required
                    indexData[outputLocation++] = indexData[outputLocation - 2];
                    first = false;
                }
            }
            Array.Resize(ref indexData, outputLocation);
        }
    }
}
