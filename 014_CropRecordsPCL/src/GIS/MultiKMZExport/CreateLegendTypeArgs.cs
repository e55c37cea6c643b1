/*
 * Carries the inputs that legend-type constructors read. LegendType's base uses
 * MapSupplementaryText and LegendSettings.ColorMap, and SetStandardLegendTitle uses
 * RasterFileSet.units, LegendTitle and BaseFilename.
 */
using CropRecordsPCL.GIS.SurferGrid;

namespace CropRecordsPCL.GIS.MultiKMZExport
{
    public class CreateLegendTypeArgs
    {
        public bool IsThisATopographyModellerConcavePlanarConvexGrid;
        public RasterFileSet RasterFileSet;
        public GridLegendSettings LegendSettings; //LegendType, ForceColorLegend, Numcolors, and ColorPalette
        public string MapSupplementaryText;
        public string FileName;
        public string BaseFilename;
        public string AlternateFileName;
        public string ForceColorLegend;
        public string LegendTitle;
        public int Numcolors;
    }
}
