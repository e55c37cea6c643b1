/*
 * Holds named float and double null-value constants for grids.
 */
namespace CropRecordsPCL.GIS.SurferGrid
{
    public class GridConstants
    {
        public const float NullValueFloat = 1.70141E38f;

        public const double NullValueDouble = 1.7976931348623157E+308;
    }
}
