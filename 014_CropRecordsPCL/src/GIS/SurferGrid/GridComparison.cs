/*
 * Decides whether two grids match field by field. A single flag named isIdentical is set to true
 * as soon as any difference is found. The method returns true only if that flag is still false
 * after every check. The checks cover header values, GPS extents, custom pixel settings, every
 * point in order, the GDW and colour-table sub-objects, the k-means lists and the UTM zone. Both
 * grids and their Points, GridGdw, GridColTab, KMeansStats and LegendSettings must be non-null,
 * since each is dereferenced directly.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridComparison
    {
        public static bool IsIdenticalTo(this Grid theGrid, Grid otherGrid)
        {
            // Because this is set to 1, the FileName check below always runs.
            var isWritingToFileTestMode = 1;
            // Despite its name, this flag becomes true when a difference is found, and the result
            // is its negation.
            var isIdentical = false;
            //verify
            var xRes1 = Math.Abs(Math.Abs(otherGrid.GridGdw.Xres) - Math.Abs(theGrid.XResolutionADMS));
            var xRes2 = Math.Abs(Math.Abs(otherGrid.GridGdw.Xres) - Math.Abs(theGrid.XResolution));

            if (otherGrid.LegendSettings.ColorMap != theGrid.LegendSettings.ColorMap)
            {
                isIdentical = true;
            }

            // Two NaN precisions count as equal and skip these checks. If only one side is NaN, it
            // is a difference. For example, NaN against 2 fails the != test and flags it.
            if (!(double.IsNaN(otherGrid.DecimalPrecision) && double.IsNaN(theGrid.DecimalPrecision)))// weirdly these can be NAN and nan = nan = false.
            {

                if (otherGrid.DecimalPrecision != theGrid.DecimalPrecision) isIdentical = true;
                if (double.IsNaN(otherGrid.DecimalPrecision)) isIdentical = true;
                if (double.IsNaN(theGrid.DecimalPrecision)) isIdentical = true;
            }

            if (isWritingToFileTestMode != 0 && !(otherGrid.FileName == theGrid.FileName)) isIdentical = true;
            if (!(otherGrid.Id == theGrid.Id)) isIdentical = true;
            if (otherGrid.NullValueFloat != theGrid.NullValueFloat) isIdentical = true;
            if (!(otherGrid.SubFolder == theGrid.SubFolder)) isIdentical = true;
            if (!(otherGrid.Units == theGrid.Units)) isIdentical = true;
            if (otherGrid.XCols != theGrid.XCols) isIdentical = true;
            if (otherGrid.Xhi != theGrid.Xhi) isIdentical = true;
            if (otherGrid.Xlo != theGrid.Xlo) isIdentical = true;
            if (otherGrid.Yhi != theGrid.Yhi) isIdentical = true;
            if (otherGrid.Ylo != theGrid.Ylo) isIdentical = true;
            if (otherGrid.YRows != theGrid.YRows) isIdentical = true;
            if (otherGrid.ValueHigh != theGrid.ValueHigh) isIdentical = true;
            if (otherGrid.ValueLow != theGrid.ValueLow) isIdentical = true;
            if (otherGrid.XResolution != theGrid.XResolution) isIdentical = true;
            if (otherGrid.YResolution != theGrid.YResolution) isIdentical = true;
            if (otherGrid.XResolutionADMS != theGrid.XResolutionADMS) isIdentical = true;
            if (otherGrid.YResolutionADMS != theGrid.YResolutionADMS) isIdentical = true;
            // The XloGPS-style properties are compared only when theGrid has a non-zero UTM zone
            // and a zone letter. The lower-case xLoGPS fields below are compared in every case.
            if (theGrid.UTMZone != 0 && theGrid.UTMZoneLetter != null)
            {
                // if it not a UTM grid then these values might not get computed, so only compare if grid is UTM, otherwise these will fail
                if (otherGrid.XloGPS != theGrid.XloGPS) isIdentical = true;
                if (otherGrid.YloGPS != theGrid.YloGPS) isIdentical = true;
                if (otherGrid.XhiGPS != theGrid.XhiGPS) isIdentical = true;
                if (otherGrid.YhiGPS != theGrid.YhiGPS) isIdentical = true;
            }
            if (otherGrid.xLoGPS != theGrid.xLoGPS) isIdentical = true;
            if (otherGrid.yLoGPS != theGrid.yLoGPS) isIdentical = true;
            if (otherGrid.xHiGPS != theGrid.xHiGPS) isIdentical = true;
            if (otherGrid.yHiGPS != theGrid.yHiGPS) isIdentical = true;
            if (otherGrid.customPixelValuesSet != theGrid.customPixelValuesSet) isIdentical = true;
            if (otherGrid.customLowerPixelValue != theGrid.customLowerPixelValue) isIdentical = true;
            if (otherGrid.customLowerPixelValueXLocation != theGrid.customLowerPixelValueXLocation) isIdentical = true;
            if (otherGrid.customLowerPixelValueYLocation != theGrid.customLowerPixelValueYLocation) isIdentical = true;
            // A count mismatch is flagged here, and the loop below then compares only up to the
            // shorter list, so no index goes out of range.
            if (theGrid.Points.Count != otherGrid.Points.Count) isIdentical = true;
            // Points are compared by position, so the same points in a different order count as a
            // difference.
            for (var i = 0; i < otherGrid.Points.Count && i < theGrid.Points.Count; i++)
            {
                var p = otherGrid.Points[i];
                var pOther = theGrid.Points[i];
                if (!p.IsIdenticalTo(pOther)) isIdentical = true;
            }
            if (!theGrid.GridGdw.isIdenticalTo(otherGrid.GridGdw)) isIdentical = true;
            if (!theGrid.GridColTab.IsIdenticalTo(otherGrid.GridColTab)) isIdentical = true;
            var s1 = theGrid.KMeansStats;
            var s2 = otherGrid.KMeansStats;
            // Each k-means list gets a length check followed by element-wise equality over the
            // common prefix.
            if (s1.KMeansMax.Count != s2.KMeansMax.Count) isIdentical = true;
            if (s1.KMeansMid.Count != s2.KMeansMid.Count) isIdentical = true;
            if (s1.KMeansMin.Count != s2.KMeansMin.Count) isIdentical = true;
            for (var i = 0; i < s1.KMeansMax.Count && i < s2.KMeansMax.Count; i++)
            {
                if (s2.KMeansMax[i] != s1.KMeansMax[i]) isIdentical = true;
            }
            for (var i = 0; i < s1.KMeansMid.Count && i < s2.KMeansMid.Count; i++)
            {
                if (s2.KMeansMid[i] != s1.KMeansMid[i]) isIdentical = true;
            }
            for (var i = 0; i < s1.KMeansMin.Count && i < s2.KMeansMin.Count; i++)
            {
                if (s2.KMeansMin[i] != s1.KMeansMin[i]) isIdentical = true;
            }

            if (otherGrid.UTMZone != theGrid.UTMZone) isIdentical = true;
            if (otherGrid.UTMZoneLetter != theGrid.UTMZoneLetter) isIdentical = true;

            // Returns true only when no check above set the flag.
            if (isIdentical) return false; else return true;
        }

       
    }
}
