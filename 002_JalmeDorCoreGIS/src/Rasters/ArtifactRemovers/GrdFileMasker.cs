using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.TD;

namespace JalmeDor.Core.GIS.Rasters.ArtifactRemovers
{
    public static class GrdFileMasker
    {
        /// <summary>
        /// Sets to the null value, in place, every cell whose centre lies outside the mask's extent
        /// or on a null cell of the mask. Rows count up from the south edge, as in the grid file.
        /// </summary>
        public static void MaskGrdFile(GrdFile grdFile, GrdFile mask)
        {
            float[] cells = grdFile.Map.GetMapValues();
            float[] maskCells = mask.Map.GetMapValues();

            for (int row = 0; row < grdFile.Ny; row++)
            {
                for (int column = 0; column < grdFile.Nx; column++)
                {
                    double easting = grdFile.Xlo + (column + 0.5) * (grdFile.Xhi - grdFile.Xlo) / grdFile.Nx;
                    double northing = grdFile.Ylo + (row + 0.5) * (grdFile.Yhi - grdFile.Ylo) / grdFile.Ny;
                    var uv = GeometryHelperGeneric.GetUVAtRealWorldPosition(easting, northing, mask.Yhi, mask.Ylo, mask.Xlo, mask.Xhi);

                    bool inMask = uv.X >= 0 && uv.X < 1 && uv.Y >= 0 && uv.Y < 1 &&
                                  !Utils.PointIsNull(maskCells[(int)(uv.Y * mask.Ny) * mask.Nx + (int)(uv.X * mask.Nx)]);
                    if (!inMask)
                    {
                        cells[row * grdFile.Nx + column] = Utils.NullValueFloat();
                    }
                }
            }
        }
    }
}
