namespace CropRecordsPCL.GIS.SurferGrid
{
    public enum PointSpreadType
    {
        /// <summary>
        /// How the pixels of one region are spread onto the grid cells.
        /// </summary>
        Circle,
        Rectangle,
        // Point is used when all of the pixels for a region will reside in one cell of the grid.
        Point
    }
}
