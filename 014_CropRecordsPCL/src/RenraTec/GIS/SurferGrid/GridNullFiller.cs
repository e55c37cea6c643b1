/*
 * Fills the null cells of a grid with the mean of their non-null neighbours, then blanks every
 * cell that is null in a mask grid. Neighbours are read from one point table while results go into
 * a second, so values filled in this pass never feed other cells' averages, whatever order the
 * parallel loop takes. The grid's point list is then rebuilt row by row from the second table.
 * When disabled, a plain clone is returned.
 */
using System.Linq;
using System.Threading.Tasks;
using RenraTec.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid;

namespace RenraTec.GIS.SurferGrid
{
    public static class GridNullFiller
    {
        public static Grid CloneAndNullFill(this Grid g, bool enabled, double xRadius, double yRadius, string fillUnits, Grid gridToUseForMask)
        {
            var gOut = GridCloner.Clone(g);
            if (enabled)
            {
                // A sparse input is expanded so that every cell position has a point that can be
                // filled.
                if (!g.GridTypeFull)
                    gOut = g.CloneAndConvertSparseGridToFull();

                gOut.UpdateValueLowAndValueHigh();

                var lookupTable = gOut.Make2DPointArrayFromGridParallel();
                var lookupTableWorking = gOut.Make2DPointArrayFromGridParallel();
                Parallel.ForEach(gOut.Points, p =>
                {
                    if (p.Value == gOut.NullValueFloat)
                    {
                        // Neighbours within xRadius and yRadius, measured in fillUnits, are looked
                        // up in the table that this pass never writes.
                        var gridPoints = GridPointFindByCenterPoint.FindPointsByCenterPointWithinThisDistanceOrPixels(p, xRadius, yRadius, fillUnits, g, lookupTable, "fill");
                        if (gridPoints.Count() > 0)
                        {
                            double runningSum = 0.0;
                            int numberOfPoints = 0;
                            foreach (GridPoint q in gridPoints)
                            {
                                if (q.Value != gOut.NullValueFloat)
                                {
                                    runningSum += q.Value;
                                    numberOfPoints++;
                                }
                            }
                            // When every neighbour is null, numberOfPoints is zero and the cell
                            // is left null.
                            if (numberOfPoints > 0)
                            {
                                var mean = runningSum / numberOfPoints;
                                lookupTableWorking[p.XPos, p.YPos].Value = mean;
                            }
                        }
                    }
                });
                //repoint grid at new array using the mask
                var newPointSet = new System.Collections.Generic.List<GridPoint>();
                gOut.Points = newPointSet;
                var gMask = gridToUseForMask.Make2DPointArrayFromGridParallel();
                // The mask is indexed by this grid's columns and rows, so it needs at least as
                // many of each.
                for (int y = 0; y < gOut.YRows; y++)
                {
                    for(int x=0;x<gOut.XCols;x++)
                    {
                        if (gMask[x,y].Value != gridToUseForMask.NullValueFloat)
                            gOut.Points.Add(lookupTableWorking[x, y]);
                        else
                        {
                            // A copy is nulled, so the working table's point keeps its filled
                            // value.
                            var origP = CropRecordsSwatMapsVectorized.ObjectCopier.Clone(lookupTableWorking[x, y]);
                            origP.Value = gOut.NullValueFloat;
                            gOut.Points.Add(origP);
                        }
                    }
                }
                gOut.UpdateValueLowAndValueHigh();
            }
            return gOut;
        }
    }
}
