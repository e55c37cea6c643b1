/*
 * Turns field points into saved grid files for two value sets, with one static method each. The
 * two methods differ only in which validity flag and compensated value they read. Each method
 * filters the points and chooses spread settings. It then builds a grid from the point cloud at a
 * fixed spacing of 2.0 and passes it to GridSaver with the caller's path.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.LorbeBex;
using System.Collections.Generic;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    /// <summary>
    /// Helper class for saving and calculating ECMaps grids.
    /// </summary>
    public class ECMapsECGridSaver
    {
        /// <summary>
        /// Points whose point05Valid flag is false are skipped, and if none remain, an empty list
        /// still goes to the grid factory. Each kept point becomes a GridPoint built from lon, lat
        /// and compensated_ec05, in that order.
        /// </summary>
        public static void SaveEC05Grid(List<LorbebexFieldPoint> masterPoints, bool applyRadialSpread, double radialSpread, PointSpreadType pointSpreadType, string filePath)
        {
            List<GridPoint> myGridPoints = new List<GridPoint>();
            foreach (LorbebexFieldPoint masterPoint in masterPoints)
            {
                if (masterPoint.point05Valid)
                {
                    myGridPoints.Add(new GridPoint(masterPoint.lon, masterPoint.lat, masterPoint.compensated_ec05));
                }
            }

            double tempRadialSpread;
            PointSpreadType tempPointSpreadType;
            // When spread is turned off, the caller's radius and spread type are ignored, and a
            // zero radius with Point is passed instead.
            if (applyRadialSpread)
            {
                tempRadialSpread = radialSpread;
                tempPointSpreadType = pointSpreadType;
            }
            else
            {
                tempRadialSpread = 0;
                tempPointSpreadType = PointSpreadType.Point;
            }

            List<GridPoint> PointsAsGridPoints = myGridPoints;
            // Spacing is fixed here rather than taken from the caller, so both methods always
            // produce grids at the same 2.0 spacing.
            double gridSpacing = 2.0;

            Grid myGrid = GridFromPointCloudFactory.MakeGridFromPointCloud(PointsAsGridPoints, gridSpacing, tempRadialSpread, tempPointSpreadType);

            GridSaver.SaveGrid(myGrid, filePath, true);
        }

        /// <summary>
        /// Follows the same steps as SaveEC05Grid but reads point10Valid and compensated_ec10
        /// instead, including the same zero-radius Point fallback when spread is off.
        /// </summary>
        public static void SaveEC10Grid(List<LorbebexFieldPoint> masterPoints, bool applyRadialSpread, double radialSpread, PointSpreadType pointSpreadType, string filePath)
        {
            List<GridPoint> myGridPoints = new List<GridPoint>();
            foreach (LorbebexFieldPoint masterPoint in masterPoints)
            {
                if (masterPoint.point10Valid)
                {
                    myGridPoints.Add(new GridPoint(masterPoint.lon, masterPoint.lat, masterPoint.compensated_ec10));
                }
            }

            double tempRadialSpread;
            PointSpreadType tempPointSpreadType;
            if (applyRadialSpread)
            {
                tempRadialSpread = radialSpread;
                tempPointSpreadType = pointSpreadType;
            }
            else
            {
                tempRadialSpread = 0;
                tempPointSpreadType = PointSpreadType.Point;
            }

            List<GridPoint> PointsAsGridPoints = myGridPoints;
            double gridSpacing = 2.0;

            Grid myGrid = GridFromPointCloudFactory.MakeGridFromPointCloud(PointsAsGridPoints, gridSpacing, tempRadialSpread, tempPointSpreadType);

            GridSaver.SaveGrid(myGrid, filePath, true);
        }
    }
}
