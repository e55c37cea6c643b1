namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridTopographyModellerConcavePlanarConvexGrid
    {
        /// <summary>
        /// Checks whether a supplied grid only has values 1, 2, and 3 (as doubles) indicating
        /// convex, planar and concave grid values.
        /// </summary>
        public static bool IsThisATopographyModellerConcavePlanarConvexGrid(this Grid grid)
        {
            // An empty grid counts as a match, and so does a grid with only null values.
            for(var i = 0; i < grid.Points.Count; i++)
            {
                if(grid.Points[i].Value != 1.0d && 
                   grid.Points[i].Value != 2.0d && 
                   grid.Points[i].Value != 3.0d &&
                   grid.Points[i].Value != grid.NullValueFloat)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
