/*
 * Turns an elevation grid into a list of watershed-related grids by running a topography modeller
 * and copying chosen fields of its per-point results into new grids. The public method first
 * builds a second elevation grid through nine chained raster pad-and-overlay stages. It then runs
 * the modeller on both the input grid and that derived grid, and hands the results to private
 * generators. Each generator copies the modeller's extent, keeps points whose field passes a test,
 * optionally filters them through a mask with AddMaskedPoint, updates value bounds and converts
 * the sparse point set to a full grid. The order of the returned list is fixed by the sequence of
 * Add calls.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Helper.MessageBox;
using CropRecordsPCL.LandMapRLibrary;
using CropRecordsPCL.TD;
using System;
using System.Collections.Generic;
using RenraTec.GIS.SurferGrid;

namespace CropRecordsSwatMapsVectorized
{
    #region LMRBG


    /// <summary>
    /// Its only state is one modeller runner built in the constructor. Every generator method reads
    /// only its arguments, so results depend on the input grid, the mask, the threshold and what
    /// the runner returns.
    /// </summary>
    public class TopographyWaterShedGridsGenerator
    {
        /// <summary>
        /// Created once per instance and used for both modeller runs in every call to
        /// GenerateTopographyWatershedGrids.
        /// </summary>
        private TopographyModelRunner _topographyModelRunner;

        /// <summary>
        /// Both dependencies are passed straight to the runner and not kept by this class.
        /// </summary>
        public TopographyWaterShedGridsGenerator(TopographyModeller_Wrapper_Factory topographyModellerWrapperFactory, IMessageBoxWrapper messageBoxWrapper)
        {
            _topographyModelRunner = new TopographyModelRunner(topographyModellerWrapperFactory, messageBoxWrapper);
        }

        /// <summary>
        /// Returns 23 grids in a fixed order. First comes the flow-accumulation grid built from the
        /// padded elevation, then seven grids from the unpadded run (rain, volume, local sheds,
        /// global sheds, pond area and two flow-accumulation grids), then fifteen
        /// relative-elevation grids from the same unpadded run. minimumAcceptableFAM is used only
        /// by the flow-accumulation generators. A null mask makes every generator add points
        /// without mask filtering.
        /// </summary>
        public List<Grid> GenerateTopographyWatershedGrids(Grid elevationGrid, GrdFile mask, int minimumAcceptableFAM)
        {
            // Printed here and again after the last padding stage, so the output shows the grid
            // before and after the chain.
            GridPrintInfo.PrintInfoAboutGrid(elevationGrid);

            List<Grid> ret = new List<Grid>();

            // The padding chain starts from this clone, not from elevationGrid, which is later
            // passed unchanged to the first modeller run and to GridMask.
            Grid elevationGrid2 = GridCloner.Clone(elevationGrid);

            // The first stage calls GridRasterPadByOnePixel with the argument 2. Each stage
            // converts the current grid to a raster, pads it, and overlays the padded values onto
            // a clone of that grid, giving the input for the next stage.
            GridRaster gridRaster2 = GridRasterPadding.GridRasterPadByOnePixel(GridToGridRasterConverter.MakeGridRaster(elevationGrid2), 2);
            Grid elevationGrid3 = GridCloneAndOverlayer.CloneAndOverlayGridValuesWithThisGridRaster(elevationGrid2, gridRaster2);
            // The following eight stages call the scaling variant with the same arguments, 2 and
            // 0.95. Each stage reads the grid made by the one before, so adding or removing a
            // stage means renumbering every later variable.
            GridRaster gridRaster3 = GridRasterPadding.PadGridRasterByOnePixelAndScaleTheValueByAFactor(GridToGridRasterConverter.MakeGridRaster(elevationGrid3), 2, 0.95);
            Grid elevationGrid4 = GridCloneAndOverlayer.CloneAndOverlayGridValuesWithThisGridRaster(elevationGrid3, gridRaster3);
            GridRaster gridRaster4 = GridRasterPadding.PadGridRasterByOnePixelAndScaleTheValueByAFactor(GridToGridRasterConverter.MakeGridRaster(elevationGrid4), 2, 0.95);
            Grid elevationGrid5 = GridCloneAndOverlayer.CloneAndOverlayGridValuesWithThisGridRaster(elevationGrid4, gridRaster4);
            GridRaster gridRaster5 = GridRasterPadding.PadGridRasterByOnePixelAndScaleTheValueByAFactor(GridToGridRasterConverter.MakeGridRaster(elevationGrid5), 2, 0.95);
            Grid elevationGrid6 = GridCloneAndOverlayer.CloneAndOverlayGridValuesWithThisGridRaster(elevationGrid5, gridRaster5);
            GridRaster gridRaster6 = GridRasterPadding.PadGridRasterByOnePixelAndScaleTheValueByAFactor(GridToGridRasterConverter.MakeGridRaster(elevationGrid6), 2, 0.95);
            Grid elevationGrid7 = GridCloneAndOverlayer.CloneAndOverlayGridValuesWithThisGridRaster(elevationGrid6, gridRaster6);
            GridRaster gridRaster7 = GridRasterPadding.PadGridRasterByOnePixelAndScaleTheValueByAFactor(GridToGridRasterConverter.MakeGridRaster(elevationGrid7), 2, 0.95);
            Grid elevationGrid8 = GridCloneAndOverlayer.CloneAndOverlayGridValuesWithThisGridRaster(elevationGrid7, gridRaster7);
            GridRaster gridRaster8 = GridRasterPadding.PadGridRasterByOnePixelAndScaleTheValueByAFactor(GridToGridRasterConverter.MakeGridRaster(elevationGrid8), 2, 0.95);
            Grid elevationGrid9 = GridCloneAndOverlayer.CloneAndOverlayGridValuesWithThisGridRaster(elevationGrid8, gridRaster8);
            GridRaster gridRaster9 = GridRasterPadding.PadGridRasterByOnePixelAndScaleTheValueByAFactor(GridToGridRasterConverter.MakeGridRaster(elevationGrid9), 2, 0.95);
            Grid elevationGrid10 = GridCloneAndOverlayer.CloneAndOverlayGridValuesWithThisGridRaster(elevationGrid9, gridRaster9);
            // elevationGrid10 is the output of all nine stages and is used only by the second
            // modeller run below.
            GridPrintInfo.PrintInfoAboutGrid(elevationGrid10);

            // This run on the unpadded input feeds every grid in the list except the first.
            ALLTopographyModellerData allTopographyModellerData = _topographyModelRunner.RunTopographyModellerProcessForMakingWatershedGrids(elevationGrid);
            // This run on the nine-stage grid is used for exactly one output, the padded
            // flow-accumulation grid built next.
            ALLTopographyModellerData topographyModellerData2 = _topographyModelRunner.RunTopographyModellerProcessForMakingWatershedGrids(elevationGrid10);

            // The grid comes from the padded run's data with the same threshold and mask as the
            // unpadded version. It is then passed through GridMask.MaskGridForSameSizedGrids with
            // the original elevation grid as the second argument.
            Grid flowAccumulationMainBetterPadded = GridMask.MaskGridForSameSizedGrids(generateTopographyModellerWatershedGrid_FlowAccumulationMainBetter_Grid(topographyModellerData2, minimumAcceptableFAM, mask), elevationGrid);
            // The file name is changed so this grid does not share a name with the unpadded
            // version, which is added later as BRANELOR-FlowAccumulationMainBetter.grd.
            flowAccumulationMainBetterPadded.FileName = "BRANELOR-FlowAccumulationMainBetterPadded.grd";
            // It is added first, so it is the only entry at index 0 that comes from the padded
            // run.
            ret.Add(flowAccumulationMainBetterPadded);

            // From here on, every generator reads allTopographyModellerData, so these grids share
            // the extent of the unpadded run.
            Grid grid_rain = generateTopographyModellerWatershedGrid_mmRain2Flood_Grid(allTopographyModellerData, mask);
            ret.Add(grid_rain);

            Grid grid_volume = generateTopographyModellerWatershedGrid_Vol2Flood_Grid(allTopographyModellerData, mask);
            ret.Add(grid_volume);

            Grid grid_LocalSheds = generateTopographyModellerWatershedGrid_LocalSheds_Grid(allTopographyModellerData, mask);
            ret.Add(grid_LocalSheds);

            Grid grid_GlobalSheds = generateTopographyModellerWatershedGrid_GlobalSheds_Grid(allTopographyModellerData, mask);
            ret.Add(grid_GlobalSheds);

            Grid grid_PondArea = generateTopographyModellerWatershedGrid_PondArea_Grid(allTopographyModellerData, mask);
            ret.Add(grid_PondArea);

            // This grid stores the Upslope value itself. The next one stores a flag of 1 and
            // applies extra tests.
            Grid grid_FlowAccumulationMain = generateTopographyModellerWatershedGrid_FlowAccumulationMain_Grid(allTopographyModellerData, minimumAcceptableFAM, mask);
            ret.Add(grid_FlowAccumulationMain);

            // It is built from the same data as the padded variant at index 0 but from the
            // unpadded run. It keeps the default file name that the padded copy was renamed away
            // from.
            Grid grid_FlowAccumulationMainBetter = generateTopographyModellerWatershedGrid_FlowAccumulationMainBetter_Grid(allTopographyModellerData, minimumAcceptableFAM, mask);
            ret.Add(grid_FlowAccumulationMainBetter);

            #region new

            // The fifteen generators in this region all follow the same pattern. Each copies one
            // relz_ field of the unpadded run and keeps only values above zero.
            Grid gridZ2St = generateTopographyModellerWatershedGrid_Z2St_Grid(allTopographyModellerData, mask);
            ret.Add(gridZ2St);

            Grid grid_z2cr = generateTopographyModellerWatershedGrid_Z2Cr_Grid(allTopographyModellerData, mask);
            ret.Add(grid_z2cr);

            Grid grid_z2pit = generateTopographyModellerWatershedGrid_Z2Pit_Grid(allTopographyModellerData, mask);
            ret.Add(grid_z2pit);

            Grid grid_z2peak = generateTopographyModellerWatershedGrid_Z2Peak_Grid(allTopographyModellerData, mask);
            ret.Add(grid_z2peak);

            Grid grid_z2Top = generateTopographyModellerWatershedGrid_Z2Top_Grid(allTopographyModellerData, mask);
            ret.Add(grid_z2Top);

            Grid grid_zcr2st = generateTopographyModellerWatershedGrid_ZCr2St_Grid(allTopographyModellerData, mask);
            ret.Add(grid_zcr2st);

            Grid grid_zpit2Peak = generateTopographyModellerWatershedGrid_ZPit2Peak_Grid(allTopographyModellerData, mask);
            ret.Add(grid_zpit2Peak);

            Grid grid_zTop2Pit = generateTopographyModellerWatershedGrid_ZTop2Pit_Grid(allTopographyModellerData, mask);
            ret.Add(grid_zTop2Pit);

            Grid grid_pctZ2St = generateTopographyModellerWatershedGrid_PctZ2St_Grid(allTopographyModellerData, mask);
            ret.Add(grid_pctZ2St);

            Grid grid_pctZ2Pit = generateTopographyModellerWatershedGrid_PctZ2Pit_Grid(allTopographyModellerData, mask);
            ret.Add(grid_pctZ2Pit);

            Grid grid_pctZ2Top = generateTopographyModellerWatershedGrid_PctZ2Top_Grid(allTopographyModellerData, mask);
            ret.Add(grid_pctZ2Top);

            Grid grid_pctMin2Max = generateTopographyModellerWatershedGrid_PctMin2Max_Grid(allTopographyModellerData, mask);
            ret.Add(grid_pctMin2Max);

            Grid gridn2St = generateTopographyModellerWatershedGrid_N2St_Grid(allTopographyModellerData, mask);
            ret.Add(gridn2St);

            Grid grid_n2cr = generateTopographyModellerWatershedGrid_N2Cr_Grid(allTopographyModellerData, mask);
            ret.Add(grid_n2cr);

            Grid grid_n2peak = generateTopographyModellerWatershedGrid_N2Peak_Grid(allTopographyModellerData, mask);
            ret.Add(grid_n2peak);

            #endregion

            // The caller receives full grids, because every generator returns the result of the
            // sparse-to-full conversion.
            return ret;
        }


        /// <summary>
        /// Builds the rain-to-flood grid in millimetres at two decimal places from Mm2Fl. Points
        /// whose value is zero or negative are never added, so they are absent from the sparse set
        /// before conversion.
        /// </summary>
        private Grid generateTopographyModellerWatershedGrid_mmRain2Flood_Grid(ALLTopographyModellerData lmrdata, GrdFile mask)
        {
            // Fetched once and passed to AddMaskedPoint, where mask cells equal to it cause the
            // point to be dropped.
            float nullFloatValue = Utils.NullValueFloat();
            // Stays null when there is no mask. AddMaskedPoint is reached only on the non-null
            // branch, so it never receives a null array.
            float[] maskMap = null;

            if (mask != null)
            {
                // The mask values are read once before the loop and reused for every point instead
                // of being fetched per point.
                maskMap = mask.Map.GetMapValues();
            }

            // Column and row counts and the X and Y bounds are copied from the modeller data, so
            // the output grid matches the run it samples rather than the mask or the input grid.
            Grid grid = new Grid() { XCols = lmrdata.xCols, YRows = lmrdata.yRows, Xlo = lmrdata.Xlo, Xhi = lmrdata.Xhi, Ylo = lmrdata.Ylo, Yhi = lmrdata.Yhi, FileName = "BRANELOR-mm_of_Rain_To_Flood.grd", Units = "mm", LegendSettings = new GridLegendSettings() { ColorMap = GridColorMapTypes.Rainbow }, DecimalPrecision = 2, Points = new List<GridPoint>() };
            foreach (TopographyModellerPoint tmlrp in lmrdata.points)
            {
                #region

                // A strict greater-than test, so a cell with Mm2Fl of exactly 0 is left out just
                // like a negative one.
                if (tmlrp.Mm2Fl > 0)
                {
                    // Value and Z both carry the field. X and Y carry the real-world easting and
                    // northing used by the mask lookup, and XPos and YPos carry the column and
                    // row.
                    GridPoint gridPoint = new GridPoint() { Value = tmlrp.Mm2Fl, X = tmlrp.easting, Y = tmlrp.northing, Z = tmlrp.Mm2Fl, XPos = tmlrp.Column, YPos = tmlrp.Row };

                    // Without a mask, every point that passed the value test is kept.
                    if (mask == null)
                    {
                        grid.Points.Add(gridPoint);
                    }
                    else
                    {
                        AddMaskedPoint(grid, mask, maskMap, gridPoint, nullFloatValue);
                    }
                }

                #endregion
            }

            // Runs only after the loop, so it sees every kept point. It must come before the
            // conversion, which works from this sparse grid.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            // The sparse grid is not returned; only the converted result leaves the method.
            return GridSparseToFullConverter.CloneAndConvertSparseGridToFull(grid);
        }

        /// <summary>
        /// Builds the Z2Top grid in feet at two decimal places from relz_z2top, keeping only
        /// positive values.
        /// </summary>
        private Grid generateTopographyModellerWatershedGrid_Z2Top_Grid(ALLTopographyModellerData lmrdata, GrdFile mask)
        {
            float nullFloatValue = Utils.NullValueFloat();
            float[] maskMap = null;

            if (mask != null)
            {
                maskMap = mask.Map.GetMapValues();
            }

            Grid grid = new Grid() { XCols = lmrdata.xCols, YRows = lmrdata.yRows, Xlo = lmrdata.Xlo, Xhi = lmrdata.Xhi, Ylo = lmrdata.Ylo, Yhi = lmrdata.Yhi, FileName = "BRANELOR-Z2Top.grd", Units = "feet", LegendSettings = new GridLegendSettings() { ColorMap = GridColorMapTypes.Rainbow }, DecimalPrecision = 2, Points = new List<GridPoint>() };
            foreach (TopographyModellerPoint tmlrp in lmrdata.points)
            {
                #region relz_z2top

                // Zero or negative relz_z2top values are skipped, so those cells contribute no
                // point.
                if (tmlrp.relz_z2top > 0)
                {
                    GridPoint gridPoint = new GridPoint() { Value = tmlrp.relz_z2top, X = tmlrp.easting, Y = tmlrp.northing, Z = tmlrp.relz_z2top, XPos = tmlrp.Column, YPos = tmlrp.Row };

                    if (mask == null)
                    {
                        grid.Points.Add(gridPoint);
                    }
                    else
                    {
                        AddMaskedPoint(grid, mask, maskMap, gridPoint, nullFloatValue);
                    }
                }

                #endregion
            }

            // Bounds are updated over the kept points before the sparse-to-full conversion.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            return GridSparseToFullConverter.CloneAndConvertSparseGridToFull(grid);
        }

        /// <summary>
        /// Builds the N2Peak grid in pixels at two decimal places from relz_n2peak, keeping only
        /// positive values.
        /// </summary>
        private Grid generateTopographyModellerWatershedGrid_N2Peak_Grid(ALLTopographyModellerData lmrdata, GrdFile mask)
        {
            float nullFloatValue = Utils.NullValueFloat();
            float[] maskMap = null;

            if (mask != null)
            {
                maskMap = mask.Map.GetMapValues();
            }

            Grid grid = new Grid() { XCols = lmrdata.xCols, YRows = lmrdata.yRows, Xlo = lmrdata.Xlo, Xhi = lmrdata.Xhi, Ylo = lmrdata.Ylo, Yhi = lmrdata.Yhi, FileName = "BRANELOR-N2Peak.grd", Units = "pixels", LegendSettings = new GridLegendSettings() { ColorMap = GridColorMapTypes.Rainbow }, DecimalPrecision = 2, Points = new List<GridPoint>() };
            foreach (TopographyModellerPoint tmlrp in lmrdata.points)
            {
                #region relz_n2peak

                // As in the other relz_ generators, a value must be strictly above zero to be
                // added.
                if (tmlrp.relz_n2peak > 0)
                {
                    GridPoint gridPoint = new GridPoint() { Value = tmlrp.relz_n2peak, X = tmlrp.easting, Y = tmlrp.northing, Z = tmlrp.relz_n2peak, XPos = tmlrp.Column, YPos = tmlrp.Row };

                    if (mask == null)
                    {
                        grid.Points.Add(gridPoint);
                    }
                    else
                    {
                        AddMaskedPoint(grid, mask, maskMap, gridPoint, nullFloatValue);
                    }
                }

                #endregion
            }

            // Runs after every point has been considered, so the bounds include each masked-in
            // point.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            return GridSparseToFullConverter.CloneAndConvertSparseGridToFull(grid);
        }

        /// <summary>
        /// Builds the N2Cr grid in pixels at two decimal places from relz_n2cr, keeping only
        /// positive values.
        /// </summary>
        private Grid generateTopographyModellerWatershedGrid_N2Cr_Grid(ALLTopographyModellerData lmrdata, GrdFile mask)
        {
            float nullFloatValue = Utils.NullValueFloat();
            float[] maskMap = null;

            if (mask != null)
            {
                maskMap = mask.Map.GetMapValues();
            }

            Grid grid = new Grid() { XCols = lmrdata.xCols, YRows = lmrdata.yRows, Xlo = lmrdata.Xlo, Xhi = lmrdata.Xhi, Ylo = lmrdata.Ylo, Yhi = lmrdata.Yhi, FileName = "BRANELOR-N2Cr.grd", Units = "pixels", LegendSettings = new GridLegendSettings() { ColorMap = GridColorMapTypes.Rainbow }, DecimalPrecision = 2, Points = new List<GridPoint>() };
            foreach (TopographyModellerPoint tmlrp in lmrdata.points)
            {
                #region relz

                // Only cells with relz_n2cr above zero produce a point.
                if (tmlrp.relz_n2cr > 0)
                {
                    GridPoint gridPoint = new GridPoint() { Value = tmlrp.relz_n2cr, X = tmlrp.easting, Y = tmlrp.northing, Z = tmlrp.relz_n2cr, XPos = tmlrp.Column, YPos = tmlrp.Row };

                    if (mask == null)
                    {
                        grid.Points.Add(gridPoint);
                    }
                    else
                    {
                        AddMaskedPoint(grid, mask, maskMap, gridPoint, nullFloatValue);
                    }
                }

                #endregion
            }

            // Bounds are set from the kept points before conversion.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            return GridSparseToFullConverter.CloneAndConvertSparseGridToFull(grid);
        }

        /// <summary>
        /// Builds the N2St grid in pixels at two decimal places from relz_n2st, keeping only
        /// positive values.
        /// </summary>
        private Grid generateTopographyModellerWatershedGrid_N2St_Grid(ALLTopographyModellerData lmrdata, GrdFile mask)
        {
            float nullFloatValue = Utils.NullValueFloat();
            float[] maskMap = null;

            if (mask != null)
            {
                maskMap = mask.Map.GetMapValues();
            }

            Grid grid = new Grid() { XCols = lmrdata.xCols, YRows = lmrdata.yRows, Xlo = lmrdata.Xlo, Xhi = lmrdata.Xhi, Ylo = lmrdata.Ylo, Yhi = lmrdata.Yhi, FileName = "BRANELOR-N2St.grd", Units = "pixels", LegendSettings = new GridLegendSettings() { ColorMap = GridColorMapTypes.Rainbow }, DecimalPrecision = 2, Points = new List<GridPoint>() };
            foreach (TopographyModellerPoint tmlrp in lmrdata.points)
            {
                #region relz_n2st

                // Only cells with relz_n2st above zero produce a point.
                if (tmlrp.relz_n2st > 0)
                {
                    GridPoint gridPoint = new GridPoint() { Value = tmlrp.relz_n2st, X = tmlrp.easting, Y = tmlrp.northing, Z = tmlrp.relz_n2st, XPos = tmlrp.Column, YPos = tmlrp.Row };

                    if (mask == null)
                    {
                        grid.Points.Add(gridPoint);
                    }
                    else
                    {
                        AddMaskedPoint(grid, mask, maskMap, gridPoint, nullFloatValue);
                    }
                }

                #endregion
            }

            // Bounds are set from the kept points before conversion.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            return GridSparseToFullConverter.CloneAndConvertSparseGridToFull(grid);
        }

        /// <summary>
        /// Builds the PctMin2Max grid with the unit string Pct at two decimal places from
        /// relz_pmin2max, keeping only positive values.
        /// </summary>
        private Grid generateTopographyModellerWatershedGrid_PctMin2Max_Grid(ALLTopographyModellerData lmrdata, GrdFile mask)
        {
            float nullFloatValue = Utils.NullValueFloat();
            float[] maskMap = null;

            if (mask != null)
            {
                maskMap = mask.Map.GetMapValues();
            }

            Grid grid = new Grid() { XCols = lmrdata.xCols, YRows = lmrdata.yRows, Xlo = lmrdata.Xlo, Xhi = lmrdata.Xhi, Ylo = lmrdata.Ylo, Yhi = lmrdata.Yhi, FileName = "BRANELOR-PctMin2Max.grd", Units = "Pct", LegendSettings = new GridLegendSettings() { ColorMap = GridColorMapTypes.Rainbow }, DecimalPrecision = 2, Points = new List<GridPoint>() };
            foreach (TopographyModellerPoint tmlrp in lmrdata.points)
            {
                #region relz_pmin2max

                // The file name and region mention PctMin2Max, but the field read is
                // relz_pmin2max.
                if (tmlrp.relz_pmin2max > 0)
                {
                    GridPoint gridPoint = new GridPoint() { Value = tmlrp.relz_pmin2max, X = tmlrp.easting, Y = tmlrp.northing, Z = tmlrp.relz_pmin2max, XPos = tmlrp.Column, YPos = tmlrp.Row };

                    if (mask == null)
                    {
                        grid.Points.Add(gridPoint);
                    }
                    else
                    {
                        AddMaskedPoint(grid, mask, maskMap, gridPoint, nullFloatValue);
                    }
                }

                #endregion
            }

            // Bounds are set from the kept points before conversion.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            return GridSparseToFullConverter.CloneAndConvertSparseGridToFull(grid);
        }

        /// <summary>
        /// Builds the PctZ2Top grid with the unit string Pct at two decimal places from
        /// relz_pctz2top, keeping only positive values.
        /// </summary>
        private Grid generateTopographyModellerWatershedGrid_PctZ2Top_Grid(ALLTopographyModellerData lmrdata, GrdFile mask)
        {
            float nullFloatValue = Utils.NullValueFloat();
            float[] maskMap = null;

            if (mask != null)
            {
                maskMap = mask.Map.GetMapValues();
            }

            Grid grid = new Grid() { XCols = lmrdata.xCols, YRows = lmrdata.yRows, Xlo = lmrdata.Xlo, Xhi = lmrdata.Xhi, Ylo = lmrdata.Ylo, Yhi = lmrdata.Yhi, FileName = "BRANELOR-PctZ2Top.grd", Units = "Pct", LegendSettings = new GridLegendSettings() { ColorMap = GridColorMapTypes.Rainbow }, DecimalPrecision = 2, Points = new List<GridPoint>() };
            foreach (TopographyModellerPoint tmlrp in lmrdata.points)
            {
                #region relz_pctz2top

                // Only cells with relz_pctz2top above zero produce a point.
                if (tmlrp.relz_pctz2top > 0)
                {
                    GridPoint gridPoint = new GridPoint() { Value = tmlrp.relz_pctz2top, X = tmlrp.easting, Y = tmlrp.northing, Z = tmlrp.relz_pctz2top, XPos = tmlrp.Column, YPos = tmlrp.Row };

                    if (mask == null)
                    {
                        grid.Points.Add(gridPoint);
                    }
                    else
                    {
                        AddMaskedPoint(grid, mask, maskMap, gridPoint, nullFloatValue);
                    }
                }

                #endregion
            }

            // Bounds are set from the kept points before conversion.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            return GridSparseToFullConverter.CloneAndConvertSparseGridToFull(grid);
        }

        /// <summary>
        /// Builds the PctZ2Pit grid with the unit string Pct at two decimal places from
        /// relz_pctz2pit, keeping only positive values.
        /// </summary>
        private Grid generateTopographyModellerWatershedGrid_PctZ2Pit_Grid(ALLTopographyModellerData lmrdata, GrdFile mask)
        {
            float nullFloatValue = Utils.NullValueFloat();
            float[] maskMap = null;

            if (mask != null)
            {
                maskMap = mask.Map.GetMapValues();
            }

            Grid grid = new Grid() { XCols = lmrdata.xCols, YRows = lmrdata.yRows, Xlo = lmrdata.Xlo, Xhi = lmrdata.Xhi, Ylo = lmrdata.Ylo, Yhi = lmrdata.Yhi, FileName = "BRANELOR-PctZ2Pit.grd", Units = "Pct", LegendSettings = new GridLegendSettings() { ColorMap = GridColorMapTypes.Rainbow }, DecimalPrecision = 2, Points = new List<GridPoint>() };
            foreach (TopographyModellerPoint tmlrp in lmrdata.points)
            {
                #region relz_pctz2pit

                // Only cells with relz_pctz2pit above zero produce a point.
                if (tmlrp.relz_pctz2pit > 0)
                {
                    GridPoint gridPoint = new GridPoint() { Value = tmlrp.relz_pctz2pit, X = tmlrp.easting, Y = tmlrp.northing, Z = tmlrp.relz_pctz2pit, XPos = tmlrp.Column, YPos = tmlrp.Row };

                    if (mask == null)
                    {
                        grid.Points.Add(gridPoint);
                    }
                    else
                    {
                        AddMaskedPoint(grid, mask, maskMap, gridPoint, nullFloatValue);
                    }
                }

                #endregion
            }

            // Bounds are set from the kept points before conversion.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            return GridSparseToFullConverter.CloneAndConvertSparseGridToFull(grid);
        }

        /// <summary>
        /// Builds the PctZ2St grid with the unit string Pct at two decimal places from
        /// relz_pctz2st. This grid keeps the positive cells, which are the very cells the
        /// flow-accumulation-better generator rejects, because that generator requires this field
        /// to be exactly 0.
        /// </summary>
        private Grid generateTopographyModellerWatershedGrid_PctZ2St_Grid(ALLTopographyModellerData lmrdata, GrdFile mask)
        {
            float nullFloatValue = Utils.NullValueFloat();
            float[] maskMap = null;

            if (mask != null)
            {
                maskMap = mask.Map.GetMapValues();
            }

            Grid grid = new Grid() { XCols = lmrdata.xCols, YRows = lmrdata.yRows, Xlo = lmrdata.Xlo, Xhi = lmrdata.Xhi, Ylo = lmrdata.Ylo, Yhi = lmrdata.Yhi, FileName = "BRANELOR-PctZ2St.grd", Units = "Pct", LegendSettings = new GridLegendSettings() { ColorMap = GridColorMapTypes.Rainbow }, DecimalPrecision = 2, Points = new List<GridPoint>() };
            foreach (TopographyModellerPoint tmlrp in lmrdata.points)
            {
                #region relz_pctz2st

                // Only cells with relz_pctz2st above zero produce a point.
                if (tmlrp.relz_pctz2st > 0)
                {
                    GridPoint gridPoint = new GridPoint() { Value = tmlrp.relz_pctz2st, X = tmlrp.easting, Y = tmlrp.northing, Z = tmlrp.relz_pctz2st, XPos = tmlrp.Column, YPos = tmlrp.Row };

                    if (mask == null)
                    {
                        grid.Points.Add(gridPoint);
                    }
                    else
                    {
                        AddMaskedPoint(grid, mask, maskMap, gridPoint, nullFloatValue);
                    }
                }

                #endregion
            }

            // Bounds are set from the kept points before conversion.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            return GridSparseToFullConverter.CloneAndConvertSparseGridToFull(grid);
        }

        /// <summary>
        /// Builds the ZTop2Pit grid in feet at two decimal places from relz_ztop2pit, keeping only
        /// positive values.
        /// </summary>
        private Grid generateTopographyModellerWatershedGrid_ZTop2Pit_Grid(ALLTopographyModellerData lmrdata, GrdFile mask)
        {
            float nullFloatValue = Utils.NullValueFloat();
            float[] maskMap = null;

            if (mask != null)
            {
                maskMap = mask.Map.GetMapValues();
            }

            // Unlike the other generators, LegendSettings here is set with a nested initializer.
            // This sets ColorMap on whatever object the new Grid already holds, rather than
            // assigning a new GridLegendSettings.
            Grid grid = new Grid() { XCols = lmrdata.xCols, YRows = lmrdata.yRows, Xlo = lmrdata.Xlo, Xhi = lmrdata.Xhi, Ylo = lmrdata.Ylo, Yhi = lmrdata.Yhi, FileName = "BRANELOR-ZTop2Pit.grd", Units = "feet", LegendSettings = { ColorMap = GridColorMapTypes.Rainbow }, DecimalPrecision = 2, Points = new List<GridPoint>() };
            foreach (TopographyModellerPoint tmlrp in lmrdata.points)
            {
                #region relz

                // Only cells with relz_ztop2pit above zero produce a point.
                if (tmlrp.relz_ztop2pit > 0)
                {
                    GridPoint gridPoint = new GridPoint() { Value = tmlrp.relz_ztop2pit, X = tmlrp.easting, Y = tmlrp.northing, Z = tmlrp.relz_ztop2pit, XPos = tmlrp.Column, YPos = tmlrp.Row };

                    if (mask == null)
                    {
                        grid.Points.Add(gridPoint);
                    }
                    else
                    {
                        AddMaskedPoint(grid, mask, maskMap, gridPoint, nullFloatValue);
                    }
                }

                #endregion
            }

            // Bounds are set from the kept points before conversion.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            return GridSparseToFullConverter.CloneAndConvertSparseGridToFull(grid);
        }

        /// <summary>
        /// Builds the ZPit2Peak grid in feet at two decimal places from relz_zpit2peak, keeping
        /// only positive values.
        /// </summary>
        private Grid generateTopographyModellerWatershedGrid_ZPit2Peak_Grid(ALLTopographyModellerData lmrdata, GrdFile mask)
        {
            float nullFloatValue = Utils.NullValueFloat();
            float[] maskMap = null;

            if (mask != null)
            {
                maskMap = mask.Map.GetMapValues();
            }

            Grid grid = new Grid() { XCols = lmrdata.xCols, YRows = lmrdata.yRows, Xlo = lmrdata.Xlo, Xhi = lmrdata.Xhi, Ylo = lmrdata.Ylo, Yhi = lmrdata.Yhi, FileName = "BRANELOR-ZPit2Peak.grd", Units = "feet", LegendSettings = new GridLegendSettings() { ColorMap = GridColorMapTypes.Rainbow }, DecimalPrecision = 2, Points = new List<GridPoint>() };
            foreach (TopographyModellerPoint tmlrp in lmrdata.points)
            {
                #region relz

                // Only cells with relz_zpit2peak above zero produce a point.
                if (tmlrp.relz_zpit2peak > 0)
                {
                    GridPoint gridPoint = new GridPoint() { Value = tmlrp.relz_zpit2peak, X = tmlrp.easting, Y = tmlrp.northing, Z = tmlrp.relz_zpit2peak, XPos = tmlrp.Column, YPos = tmlrp.Row };

                    if (mask == null)
                    {
                        grid.Points.Add(gridPoint);
                    }
                    else
                    {
                        AddMaskedPoint(grid, mask, maskMap, gridPoint, nullFloatValue);
                    }
                }

                #endregion
            }

            // Bounds are set from the kept points before conversion.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            return GridSparseToFullConverter.CloneAndConvertSparseGridToFull(grid);
        }

        /// <summary>
        /// Builds the ZCr2St grid in feet at two decimal places from relz_zcr2st, keeping only
        /// positive values. Units appears later in the initializer than elsewhere, but the
        /// resulting grid is set the same way.
        /// </summary>
        private Grid generateTopographyModellerWatershedGrid_ZCr2St_Grid(ALLTopographyModellerData lmrdata, GrdFile mask)
        {
            float nullFloatValue = Utils.NullValueFloat();
            float[] maskMap = null;

            if (mask != null)
            {
                maskMap = mask.Map.GetMapValues();
            }

            Grid grid = new Grid() { XCols = lmrdata.xCols, YRows = lmrdata.yRows, Xlo = lmrdata.Xlo, Xhi = lmrdata.Xhi, Ylo = lmrdata.Ylo, Yhi = lmrdata.Yhi, FileName = "BRANELOR-ZCr2St.grd", LegendSettings = new GridLegendSettings() { ColorMap = GridColorMapTypes.Rainbow }, DecimalPrecision = 2, Units = "feet", Points = new List<GridPoint>() };
            foreach (TopographyModellerPoint tmlrp in lmrdata.points)
            {
                #region relz

                // Only cells with relz_zcr2st above zero produce a point.
                if (tmlrp.relz_zcr2st > 0)
                {
                    // The fields are assigned one by one here, with the same values the
                    // object-initializer form sets in the other generators.
                    GridPoint gridPoint = new GridPoint();
                    gridPoint.Value = tmlrp.relz_zcr2st;
                    gridPoint.X = tmlrp.easting;
                    gridPoint.Y = tmlrp.northing; 
                    gridPoint.Z = tmlrp.relz_zcr2st; 
                    gridPoint.XPos = tmlrp.Column; 
                    gridPoint.YPos = tmlrp.Row;

                    if (mask == null)
                    {
                        grid.Points.Add(gridPoint);
                    }
                    else
                    {
                        AddMaskedPoint(grid, mask, maskMap, gridPoint, nullFloatValue);
                    }
                }

                #endregion
            }

            // Bounds are set from the kept points before conversion.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            return GridSparseToFullConverter.CloneAndConvertSparseGridToFull(grid);
        }

        /// <summary>
        /// Builds the Z2Peak grid in feet at two decimal places from relz_z2peak, keeping only
        /// positive values.
        /// </summary>
        private Grid generateTopographyModellerWatershedGrid_Z2Peak_Grid(ALLTopographyModellerData lmrdata, GrdFile mask)
        {
            float nullFloatValue = Utils.NullValueFloat();
            float[] maskMap = null;

            if (mask != null)
            {
                maskMap = mask.Map.GetMapValues();
            }

            Grid grid = new Grid() { XCols = lmrdata.xCols, YRows = lmrdata.yRows, Xlo = lmrdata.Xlo, Xhi = lmrdata.Xhi, Ylo = lmrdata.Ylo, Yhi = lmrdata.Yhi, FileName = "BRANELOR-Z2Peak.grd", Units = "feet", LegendSettings = new GridLegendSettings() { ColorMap = GridColorMapTypes.Rainbow }, DecimalPrecision = 2, Points = new List<GridPoint>() };
            foreach (TopographyModellerPoint tmlrp in lmrdata.points)
            {
                #region relz

                // Only cells with relz_z2peak above zero produce a point.
                if (tmlrp.relz_z2peak > 0)
                {
                    GridPoint gridPoint = new GridPoint();
                    gridPoint.Value = tmlrp.relz_z2peak;
                    gridPoint.X = tmlrp.easting;
                    gridPoint.Y = tmlrp.northing;
                    gridPoint.Z = tmlrp.relz_z2peak;
                    gridPoint.XPos = tmlrp.Column;
                    gridPoint.YPos = tmlrp.Row;

                    if (mask == null)
                    {
                        grid.Points.Add(gridPoint);
                    }
                    else
                    {
                        AddMaskedPoint(grid, mask, maskMap, gridPoint, nullFloatValue);
                    }
                }

                #endregion
            }

            // Bounds are set from the kept points before conversion.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            return GridSparseToFullConverter.CloneAndConvertSparseGridToFull(grid);
        }

        /// <summary>
        /// Builds the Z2St grid in feet at two decimal places from relz_z2st, keeping only positive
        /// values.
        /// </summary>
        private Grid generateTopographyModellerWatershedGrid_Z2St_Grid(ALLTopographyModellerData lmrdata, GrdFile mask)
        {
            float nullFloatValue = Utils.NullValueFloat();
            float[] maskMap = null;

            if (mask != null)
            {
                maskMap = mask.Map.GetMapValues();
            }

            Grid grid = new Grid() { XCols = lmrdata.xCols, YRows = lmrdata.yRows, Xlo = lmrdata.Xlo, Xhi = lmrdata.Xhi, Ylo = lmrdata.Ylo, Yhi = lmrdata.Yhi, FileName = "BRANELOR-Z2St.grd", Units = "feet", LegendSettings = new GridLegendSettings() { ColorMap = GridColorMapTypes.Rainbow }, DecimalPrecision = 2, Points = new List<GridPoint>() };
            foreach (TopographyModellerPoint tmlrp in lmrdata.points)
            {
                #region relz

                // Only cells with relz_z2st above zero produce a point.
                if (tmlrp.relz_z2st > 0)
                {
                    GridPoint gridPoint = new GridPoint();
                    gridPoint.Value = tmlrp.relz_z2st;
                    gridPoint.X = tmlrp.easting;
                    gridPoint.Y = tmlrp.northing;
                    gridPoint.Z = tmlrp.relz_z2st;
                    gridPoint.XPos = tmlrp.Column;
                    gridPoint.YPos = tmlrp.Row;

                    if (mask == null)
                    {
                        grid.Points.Add(gridPoint);
                    }
                    else
                    {
                        AddMaskedPoint(grid, mask, maskMap, gridPoint, nullFloatValue);
                    }
                }

                #endregion
            }

            // Bounds are set from the kept points before conversion.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            return GridSparseToFullConverter.CloneAndConvertSparseGridToFull(grid);
        }

        /// <summary>
        /// Builds the Z2Cr grid in feet at two decimal places from relz_z2cr, keeping only positive
        /// values.
        /// </summary>
        private Grid generateTopographyModellerWatershedGrid_Z2Cr_Grid(ALLTopographyModellerData lmrdata, GrdFile mask)
        {
            float nullFloatValue = Utils.NullValueFloat();
            float[] maskMap = null;

            if (mask != null)
            {
                maskMap = mask.Map.GetMapValues();
            }

            Grid grid = new Grid() { XCols = lmrdata.xCols, YRows = lmrdata.yRows, Xlo = lmrdata.Xlo, Xhi = lmrdata.Xhi, Ylo = lmrdata.Ylo, Yhi = lmrdata.Yhi, FileName = "BRANELOR-Z2Cr.grd", Units = "feet", LegendSettings = new GridLegendSettings() { ColorMap = GridColorMapTypes.Rainbow }, DecimalPrecision = 2, Points = new List<GridPoint>() };
            foreach (TopographyModellerPoint tmlrp in lmrdata.points)
            {
                #region relz

                // Only cells with relz_z2cr above zero produce a point.
                if (tmlrp.relz_z2cr > 0)
                {
                    GridPoint gridPoint = new GridPoint();
                    gridPoint.Value = tmlrp.relz_z2cr;
                    gridPoint.X = tmlrp.easting;
                    gridPoint.Y = tmlrp.northing;
                    gridPoint.Z = tmlrp.relz_z2cr;
                    gridPoint.XPos = tmlrp.Column;
                    gridPoint.YPos = tmlrp.Row;

                    if (mask == null)
                    {
                        grid.Points.Add(gridPoint);
                    }
                    else
                    {
                        AddMaskedPoint(grid, mask, maskMap, gridPoint, nullFloatValue);
                    }
                }

                #endregion
            }

            // Bounds are set from the kept points before conversion.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            return GridSparseToFullConverter.CloneAndConvertSparseGridToFull(grid);
        }

        /// <summary>
        /// Builds the Z2Pit grid in feet at two decimal places from relz_z2pit, keeping only
        /// positive values.
        /// </summary>
        private Grid generateTopographyModellerWatershedGrid_Z2Pit_Grid(ALLTopographyModellerData lmrdata, GrdFile mask)
        {
            float nullFloatValue = Utils.NullValueFloat();
            float[] maskMap = null;

            if (mask != null)
            {
                maskMap = mask.Map.GetMapValues();
            }

            Grid grid = new Grid() { XCols = lmrdata.xCols, YRows = lmrdata.yRows, Xlo = lmrdata.Xlo, Xhi = lmrdata.Xhi, Ylo = lmrdata.Ylo, Yhi = lmrdata.Yhi, FileName = "BRANELOR-Z2Pit.grd", Units = "feet", LegendSettings = new GridLegendSettings() { ColorMap = GridColorMapTypes.Rainbow }, DecimalPrecision = 2, Points = new List<GridPoint>() };
            foreach (TopographyModellerPoint tmlrp in lmrdata.points)
            {
                #region relz

                // Only cells with relz_z2pit above zero produce a point.
                if (tmlrp.relz_z2pit > 0)
                {
                    GridPoint gridPoint = new GridPoint() { Value = tmlrp.relz_z2pit, X = tmlrp.easting, Y = tmlrp.northing, Z = tmlrp.relz_z2pit, XPos = tmlrp.Column, YPos = tmlrp.Row };

                    if (mask == null)
                    {
                        grid.Points.Add(gridPoint);
                    }
                    else
                    {
                        AddMaskedPoint(grid, mask, maskMap, gridPoint, nullFloatValue);
                    }
                }

                #endregion
            }

            // Bounds are set from the kept points before conversion.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            return GridSparseToFullConverter.CloneAndConvertSparseGridToFull(grid);
        }

        /// <summary>
        /// Builds the volume-to-flood grid in m^3 from Vol2Fl. Its precision is 0 decimal places,
        /// unlike the two places used for the rain grid built from the same run.
        /// </summary>
        private Grid generateTopographyModellerWatershedGrid_Vol2Flood_Grid(ALLTopographyModellerData lmrdata, GrdFile mask)
        {
            float nullFloatValue = Utils.NullValueFloat();
            float[] maskMap = null;

            if (mask != null)
            {
                maskMap = mask.Map.GetMapValues();
            }

            // The grid is filled by separate assignments, but it ends up with the same fields the
            // other generators set in one initializer.
            Grid grid = new Grid();
            grid.XCols = lmrdata.xCols;
            grid.YRows = lmrdata.yRows;
            grid.Xlo = lmrdata.Xlo;
            grid.Xhi = lmrdata.Xhi;
            grid.Ylo = lmrdata.Ylo;
            grid.Yhi = lmrdata.Yhi;
            grid.FileName = "BRANELOR-Vol_To_Flood.grd";
            grid.Units = "m^3";
            grid.LegendSettings = new GridLegendSettings() { ColorMap = GridColorMapTypes.Rainbow };
            grid.DecimalPrecision = 0;
            grid.Points = new List<GridPoint>();

            foreach (TopographyModellerPoint tmlrp in lmrdata.points)
            {
                #region

                // Only cells with Vol2Fl above zero produce a point, so non-flooding cells are
                // absent from the sparse set.
                if (tmlrp.Vol2Fl > 0)
                {
                    GridPoint gridPoint = new GridPoint();
                    gridPoint.Value = tmlrp.Vol2Fl;
                    gridPoint.X = tmlrp.easting;
                    gridPoint.Y = tmlrp.northing;
                    gridPoint.Z = tmlrp.Vol2Fl;
                    gridPoint.XPos = tmlrp.Column;
                    gridPoint.YPos = tmlrp.Row;

                    if (mask == null)
                    {
                        grid.Points.Add(gridPoint);
                    }
                    else
                    {
                        AddMaskedPoint(grid, mask, maskMap, gridPoint, nullFloatValue);
                    }
                }

                #endregion
            }

            // Bounds are set from the kept points before conversion.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            return GridSparseToFullConverter.CloneAndConvertSparseGridToFull(grid);
        }

        /// <summary>
        /// Builds the local-sheds grid from ShedNo at 0 decimal places, keeping only cells where
        /// ShedNo is above zero.
        /// </summary>
        private Grid generateTopographyModellerWatershedGrid_LocalSheds_Grid(ALLTopographyModellerData lmrdata, GrdFile mask)
        {
            float nullFloatValue = Utils.NullValueFloat();
            float[] maskMap = null;

            if (mask != null)
            {
                maskMap = mask.Map.GetMapValues();
            }

            Grid grid = new Grid() { XCols = lmrdata.xCols, YRows = lmrdata.yRows, Xlo = lmrdata.Xlo, Xhi = lmrdata.Xhi, Ylo = lmrdata.Ylo, Yhi = lmrdata.Yhi, FileName = "BRANELOR-LocalSheds.grd", Units = "Pixel^2", LegendSettings = new GridLegendSettings() { ColorMap = GridColorMapTypes.Rainbow }, DecimalPrecision = 0, Points = new List<GridPoint>() };
            foreach (TopographyModellerPoint tmlrp in lmrdata.points)
            {
                #region

                // Cells with ShedNo of 0 or below produce no point.
                if (tmlrp.ShedNo > 0)
                {
                    GridPoint gridPoint = new GridPoint() { Value = tmlrp.ShedNo, X = tmlrp.easting, Y = tmlrp.northing, Z = tmlrp.ShedNo, XPos = tmlrp.Column, YPos = tmlrp.Row };

                    if (mask == null)
                    {
                        grid.Points.Add(gridPoint);
                    }
                    else
                    {
                        AddMaskedPoint(grid, mask, maskMap, gridPoint, nullFloatValue);
                    }
                }

                #endregion
            }

            // Bounds are set from the kept points before conversion.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            return GridSparseToFullConverter.CloneAndConvertSparseGridToFull(grid);
        }

        /// <summary>
        /// Builds the global-sheds grid from ShedNow at 0 decimal places, keeping only cells where
        /// ShedNow is above zero. It reads ShedNow, not ShedNo as the local-sheds grid does.
        /// </summary>
        private Grid generateTopographyModellerWatershedGrid_GlobalSheds_Grid(ALLTopographyModellerData lmrdata, GrdFile mask)
        {
            float nullFloatValue = Utils.NullValueFloat();
            float[] maskMap = null;

            if (mask != null)
            {
                maskMap = mask.Map.GetMapValues();
            }

            Grid grid = new Grid() { XCols = lmrdata.xCols, YRows = lmrdata.yRows, Xlo = lmrdata.Xlo, Xhi = lmrdata.Xhi, Ylo = lmrdata.Ylo, Yhi = lmrdata.Yhi, FileName = "BRANELOR-GlobalSheds.grd", Units = "Pixel^2", LegendSettings = new GridLegendSettings() { ColorMap = GridColorMapTypes.Rainbow }, DecimalPrecision = 0, Points = new List<GridPoint>() };
            foreach (TopographyModellerPoint tmlrp in lmrdata.points)
            {
                #region

                // The same ShedNow test also gates the flow-accumulation-better grid.
                if (tmlrp.ShedNow > 0)
                {
                    GridPoint gridPoint = new GridPoint() { Value = tmlrp.ShedNow, X = tmlrp.easting, Y = tmlrp.northing, Z = tmlrp.ShedNow, XPos = tmlrp.Column, YPos = tmlrp.Row };

                    if (mask == null)
                    {
                        grid.Points.Add(gridPoint);
                    }
                    else
                    {
                        AddMaskedPoint(grid, mask, maskMap, gridPoint, nullFloatValue);
                    }
                }

                #endregion
            }

            // Bounds are set from the kept points before conversion.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            return GridSparseToFullConverter.CloneAndConvertSparseGridToFull(grid);
        }

        /// <summary>
        /// Builds the pond-area grid from Parea at 0 decimal places, keeping only cells with Parea
        /// above zero.
        /// </summary>
        private Grid generateTopographyModellerWatershedGrid_PondArea_Grid(ALLTopographyModellerData lmrdata, GrdFile mask)
        {
            float nullFloatValue = Utils.NullValueFloat();
            float[] maskMap = null;

            if (mask != null)
            {
                maskMap = mask.Map.GetMapValues();
            }

            Grid grid = new Grid() { XCols = lmrdata.xCols, YRows = lmrdata.yRows, Xlo = lmrdata.Xlo, Xhi = lmrdata.Xhi, Ylo = lmrdata.Ylo, Yhi = lmrdata.Yhi, FileName = "BRANELOR-PondArea.grd", Units = "Pixel^2", LegendSettings = new GridLegendSettings() { ColorMap = GridColorMapTypes.Rainbow }, DecimalPrecision = 0, Points = new List<GridPoint>() };
            foreach (TopographyModellerPoint tmlrp in lmrdata.points)
            {
                #region

                // The same Parea test also lets a cell into the flow-accumulation-better grid when
                // its Upslope is below the threshold.
                if (tmlrp.Parea > 0)
                {
                    GridPoint gridPoint = new GridPoint() { Value = tmlrp.Parea, X = tmlrp.easting, Y = tmlrp.northing, Z = tmlrp.Parea, XPos = tmlrp.Column, YPos = tmlrp.Row };

                    if (mask == null)
                    {
                        grid.Points.Add(gridPoint);
                    }
                    else
                    {
                        AddMaskedPoint(grid, mask, maskMap, gridPoint, nullFloatValue);
                    }
                }

                #endregion
            }

            // Bounds are set from the kept points before conversion.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            return GridSparseToFullConverter.CloneAndConvertSparseGridToFull(grid);
        }

        /// <summary>
        /// Builds a flag grid in which each kept cell has value 1. A cell is kept only if
        /// relz_pctz2st is exactly 0, ShedNow is above 0, and either Upslope reaches
        /// minimumAcceptableFAM or Parea is above 0. It is called twice per request, once with the
        /// padded run and once with the unpadded run.
        /// </summary>
        private Grid generateTopographyModellerWatershedGrid_FlowAccumulationMainBetter_Grid(ALLTopographyModellerData lmrdata, int minimumAcceptableFAM, GrdFile mask)
        {
            float nullFloatValue = Utils.NullValueFloat();
            float[] maskMap = null;

            if (mask != null)
            {
                maskMap = mask.Map.GetMapValues();
            }

            Grid grid = new Grid() { XCols = lmrdata.xCols, YRows = lmrdata.yRows, Xlo = lmrdata.Xlo, Xhi = lmrdata.Xhi, Ylo = lmrdata.Ylo, Yhi = lmrdata.Yhi, FileName = "BRANELOR-FlowAccumulationMainBetter.grd", Units = "nounit", LegendSettings = new GridLegendSettings() { ColorMap = GridColorMapTypes.Rainbow }, DecimalPrecision = 0, Points = new List<GridPoint>() };
            foreach (TopographyModellerPoint tmlrp in lmrdata.points)
            {
                // Any nonzero relz_pctz2st, positive or negative, rejects the cell. This is an
                // exact equality test on the field.
                if (tmlrp.relz_pctz2st != 0)
                {
                    continue;
                }

                // Cells with ShedNow of 0 or below are rejected before the threshold is checked.
                if (tmlrp.ShedNow <= 0)
                {
                    continue;
                }

                // With a threshold of 100, a cell with Upslope 50 and Parea 3 is kept through
                // Parea. A cell with Upslope 50 and Parea 0 is rejected. A cell with Upslope 120
                // is kept whatever its Parea.
                if (!(tmlrp.Upslope >= minimumAcceptableFAM || tmlrp.Parea > 0))
                {
                    continue;
                }

                // Value and Z are both the constant 1, so the grid marks kept cells rather than
                // storing an accumulation amount.
                GridPoint gridPoint = new GridPoint() { Value = 1, X = tmlrp.easting, Y = tmlrp.northing, Z = 1, XPos = tmlrp.Column, YPos = tmlrp.Row };

                if (mask == null)
                {
                    grid.Points.Add(gridPoint);
                }
                else
                {
                    AddMaskedPoint(grid, mask, maskMap, gridPoint, nullFloatValue);
                }
            }

            // Bounds are set from the kept points before conversion.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            return GridSparseToFullConverter.CloneAndConvertSparseGridToFull(grid);
        }

        /// <summary>
        /// Builds a grid of raw Upslope counts, with Pixels as the unit and 0 decimal places,
        /// keeping cells whose Upslope is at least minimumAcceptableFAM.
        /// </summary>
        private Grid generateTopographyModellerWatershedGrid_FlowAccumulationMain_Grid(ALLTopographyModellerData lmrdata, int minimumAcceptableFAM, GrdFile mask)
        {
            float nullFloatValue = Utils.NullValueFloat();
            float[] maskMap = null;

            if (mask != null)
            {
                maskMap = mask.Map.GetMapValues();
            }

            Grid grid = new Grid() { XCols = lmrdata.xCols, YRows = lmrdata.yRows, Xlo = lmrdata.Xlo, Xhi = lmrdata.Xhi, Ylo = lmrdata.Ylo, Yhi = lmrdata.Yhi, FileName = "BRANELOR-FlowAccumulationMain.grd", Units = "Pixels", LegendSettings = new GridLegendSettings() { ColorMap = GridColorMapTypes.Rainbow }, DecimalPrecision = 0, Points = new List<GridPoint>() };
            foreach (TopographyModellerPoint tmlrp in lmrdata.points)
            {
                // This is the only filter, and there is no greater-than-zero test here. With a
                // threshold of 0, cells with Upslope 0 are kept, while a threshold of 10 drops a
                // cell with Upslope 9 and keeps one with 10.
                if (tmlrp.Upslope < minimumAcceptableFAM)
                {
                    continue;
                }

                // Unlike the flag grid, the stored value is the Upslope count itself.
                GridPoint gridPoint = new GridPoint() { Value = tmlrp.Upslope, X = tmlrp.easting, Y = tmlrp.northing, Z = tmlrp.Upslope, XPos = tmlrp.Column, YPos = tmlrp.Row };

                if (mask == null)
                {
                    grid.Points.Add(gridPoint);
                }
                else
                {
                    AddMaskedPoint(grid, mask, maskMap, gridPoint, nullFloatValue);
                }
            }

            // Bounds are set from the kept points before conversion.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            return GridSparseToFullConverter.CloneAndConvertSparseGridToFull(grid);
        }

        /// <summary>
        /// Adds gridPoint to grid only when its real-world X and Y fall inside the mask's bounds
        /// and the mask cell there is not nullFloatValue. The caller reads maskMap from this same
        /// mask, so the array is indexed with the mask's own Nx and Ny.
        /// </summary>
        private static void AddMaskedPoint(CropRecordsPCL.GIS.SurferGrid.Grid grid, GrdFile mask, float[] maskMap, GridPoint gridPoint, float nullFloatValue)
        {
            // The point's easting and northing are mapped against the mask's Xlo, Xhi, Ylo and
            // Yhi. The result's X and Y are then treated as fractions across the mask's columns
            // and rows.
            CropRecordsPCL.TD.SRVector2 uvss = GeometryHelperGeneric.GetUVAtRealWorldPosition(gridPoint.X, gridPoint.Y, mask.Yhi, mask.Ylo, mask.Xlo, mask.Xhi);

            // Both coordinates must lie in the half-open range from 0 up to but not including 1. A
            // point at exactly 1 or beyond, or below 0, is dropped, which also keeps the index
            // below within the array.
            if ((uvss.X >= 0 && uvss.X < 1) && (uvss.Y >= 0 && uvss.Y < 1))
            {
                // With Nx of 4 and a fraction of 0.6, the column is floor(2.4), which is 2. Floor
                // is used so every fraction in range maps to a column from 0 to Nx minus 1.
                int x = (int)Math.Floor((uvss.X) * mask.Nx);
                // With Ny of 3 and a fraction of 0.5, the row is floor(1.5), which is 1.
                int y = (int)Math.Floor((uvss.Y) * mask.Ny);

                // The mask array is read row by row. For row 1 and column 2 with Nx of 4, the
                // index is 1 times 4 plus 2, which is 6.
                float val = maskMap[(y * mask.Nx) + x];

                // Mask cells holding the null value exclude the point, and any other value,
                // including 0, lets it through.
                if (val != nullFloatValue)
                {
                    grid.Points.Add(gridPoint);
                }
            }
        }
    }

    #endregion
}
