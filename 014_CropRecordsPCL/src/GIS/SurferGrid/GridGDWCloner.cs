/*
 * Builds a new GridGDW and copies each of the ten settings across one by one. Every setting is a
 * number or a string, so the copy holds no reference to mutable state in the original.
 */
namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridGDWCloner
    {

        public static GridGDW Clone(this GridGDW originalGridGDW)
        {
            GridGDW clonedGridGDW = new GridGDW();


            clonedGridGDW.Easting = originalGridGDW.Easting;
            clonedGridGDW.Northing = originalGridGDW.Northing;
            clonedGridGDW.Line2 = originalGridGDW.Line2;
            clonedGridGDW.Line3 = originalGridGDW.Line3;
            clonedGridGDW.Xres = originalGridGDW.Xres;
            clonedGridGDW.Yres = originalGridGDW.Yres;
            clonedGridGDW.MinDataValue = originalGridGDW.MinDataValue;
            clonedGridGDW.MaxDataValue = originalGridGDW.MaxDataValue;
            clonedGridGDW.Units = originalGridGDW.Units;
            clonedGridGDW.DecimalPrecision = originalGridGDW.DecimalPrecision;

            // Any setting added to GridGDW later must also be copied here, or the clone will keep
            // that setting's default.
            return clonedGridGDW;
        }

    }

}
