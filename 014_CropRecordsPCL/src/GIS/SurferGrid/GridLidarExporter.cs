/*
 * Declares an ExportLIDAR extension on Grid taking a flag and file name.
 */
namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridLidarExporter
    {
        public static void ExportLIDAR(this Grid g, bool enabled, string filename)
        {
        }
    }
}
