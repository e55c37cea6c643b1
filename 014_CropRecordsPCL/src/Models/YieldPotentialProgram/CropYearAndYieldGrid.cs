/*
 * Pairs a crop year with a yield grid file path, which starts empty, and two yield map grids: one
 * plain and one reprojected.
 */
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;

namespace CropRecordsPCL.Models.YieldPotentialProgram
{
    public class CropYearAndYieldGrid
    {
        public int CropYear { get; set; }
        public string YieldGridFilePath { get; set; } = "";

        public YieldMapGrid YieldGrid { get; set; }
        public YieldMapGrid YieldGridReprojected { get; set; }

    }
}
