/*
 * Copies only the four projected extent fields (Xlo, Xhi, Ylo, Yhi) from sourceGrid onto destGrid.
 */
namespace CropRecordsPCL.GIS.SurferGrid;

public static class GridBoundsSetter
{
    public static void SetGridBounds(Grid destGrid, Grid sourceGrid)
    {
        destGrid.Xhi = sourceGrid.Xhi;
        destGrid.Xlo = sourceGrid.Xlo;
        destGrid.Yhi = sourceGrid.Yhi;
        destGrid.Ylo = sourceGrid.Ylo;
    }
}
