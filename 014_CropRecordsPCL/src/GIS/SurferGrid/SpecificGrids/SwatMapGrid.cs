using CropRecordsPCL.GIS.SurferGrid.GRD;

namespace CropRecordsPCL.GIS.SurferGrid.SpecificGrids;

/// <summary>
/// Zone map grid whose pixel values are mapped to zones 1-10.
/// </summary>
public class SwatMapGrid : Grid
{
    public SwatMapGrid()
    {

    }
}
