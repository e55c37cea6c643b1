using CropRecordsPCL.GIS.MultiKMZExport;

namespace CropRecordsPCL.TD
{
    /// <summary>
    /// The height grid of a 3D layer, as a float array.
    /// </summary>
    public static class CRLayerGrid
    {
        /// <summary>
        /// The value of a cell with no data, the same as the grids the layers are read from.
        /// </summary>
        public const float NullValue = Utils.NullValue3D;
    }
}
