/*
 * Holds the exact display strings that name three field operation sub types, as compile-time
 * constants.
 */
namespace CropRecordsCore.FieldWorkOrder.Adapter
{
    public class FieldOperationSubType
    {
        public const string MadeBordersAndLayers = "Made Borders and Layers";
        public const string MadeGTKMZs = "Made GT KMZs";
        public const string MadeSWATMaps = "Made SWAT Maps";
    }
}
