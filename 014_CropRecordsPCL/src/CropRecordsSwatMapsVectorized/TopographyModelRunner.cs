/*
 * Runs an external topography modeller on an elevation grid and turns what it produces into either
 * point data or saved map grids. Every entry point writes the grid's elevations to a fixed CSV in
 * the system temp folder. It then sets up a wrapper from the injected factory with the grid's
 * origin, size and cell width, and runs it. Two paths read the modeller's CSV outputs back from
 * the temp folder and reorder the points row by row. The on-demand path instead takes the
 * wrapper's in-memory result and routes each output group through ProcessPoint into empty grids
 * cloned from the elevation grid, optionally filtered by a mask, then saves each grid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CropRecordsPCL.Helper.MessageBox;
using CropRecordsPCL.LandMapRLibrary;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL;
using CropRecordsPCL.TD;
using LandMapRLibrary;

namespace CropRecordsSwatMapsVectorized
{
    public class TopographyModelRunner
    {
        /// <summary>
        /// Supplies a fresh wrapper for each run; every public Run method asks it for one before
        /// configuring options.
        /// </summary>
        private readonly TopographyModeller_Wrapper_Factory _topographyModellerWrapperFactory;
        /// <summary>
        /// Used only to report a DEM/LSM sequence-number mismatch while loading; the load carries
        /// on after the message.
        /// </summary>
        private readonly IMessageBoxWrapper _messageBoxWrapper;

        public TopographyModelRunner(TopographyModeller_Wrapper_Factory topographyModellerWrapperFactory, IMessageBoxWrapper messageBoxWrapper)
        {
            _topographyModellerWrapperFactory = topographyModellerWrapperFactory;
            _messageBoxWrapper = messageBoxWrapper;
        }

        /// <summary>
        /// The returned points are in row-major order, one per grid cell. The two slope cell counts
        /// are both set from upDownSlopeCellCount, which defaults to 300.
        /// </summary>
        public TopographyModellerData RunTopographyProcess(Grid g, int upDownSlopeCellCount = 300) // this calls the surface profiler
        {
            TopographyModellerData retVal;
            // The working folder and every file name in it are fixed. Two runs at the same time
            // would therefore read and write the same files.
            string wkDir = System.IO.Path.GetTempPath();
            string sourcecsv = System.IO.Path.Combine(wkDir, "TopographyModellerSource.csv");
            WriteOutTopographyModellerSourceCSV(sourcecsv, g);

            TopographyModeller_Wrapper topographyModeller_Wrapper = _topographyModellerWrapperFactory.GetTopographyModellerWrapper();
            // Cell width is the grid's x extent divided by its column count. For example, Xlo 0,
            // Xhi 300 and XCols 100 give 3. The two numeric constants and the empty final string
            // are passed through as they stand.
            topographyModeller_Wrapper.SetTopographyModellerOptions(
                wkDir,
                sourcecsv,
                g.Xlo,
                g.Ylo,
                g.YRows,
                g.XCols,
                (g.Xhi - g.Xlo) / g.XCols,
                10,
                0.15,
                upDownSlopeCellCount,
                upDownSlopeCellCount,
                "");
            string demCsv = System.IO.Path.Combine(wkDir, "dem.csv");
            string lsmCsv = System.IO.Path.Combine(wkDir, "_Condensed_LSM_fuzzy_classes.csv");
            // Deleting the expected outputs first means the existence check after Run can only
            // succeed on files this run wrote. File.Delete does not throw when the file is already
            // absent.
            System.IO.File.Delete(demCsv);
            System.IO.File.Delete(lsmCsv);
            topographyModeller_Wrapper.Run();
            // Both outputs must exist. A missing file is taken to mean the modeller never ran, and
            // the method throws rather than returning partial data.
            if (System.IO.File.Exists(demCsv) && System.IO.File.Exists(lsmCsv))
            {
                retVal = LoadTopographyModellerData(demCsv, lsmCsv, g.XCols, g.YRows);
            }
            else
            {
                throw new Exception("The surface profiler process didn't start running, probably it's not set up right on the computer.");
            }

            return retVal;
        }

        /// <summary>
        /// Differs from RunTopographyProcess in two ways: it always uses 300 for both slope cell
        /// counts, and it also requires Relz_all.csv so that each point gets its relief values.
        /// </summary>
        public ALLTopographyModellerData RunTopographyModellerProcessForMakingWatershedGrids(Grid g) // this calls surface profiler, but will need the Relz and flow direction grids to.
        {
            ALLTopographyModellerData retVal = new ALLTopographyModellerData();

            string wkDir = System.IO.Path.GetTempPath();
            string sourcecsv = System.IO.Path.Combine(wkDir, "TopographyModellerSource.csv");
            WriteOutTopographyModellerSourceCSV(sourcecsv, g);
            TopographyModeller_Wrapper topographyModeller_Wrapper = _topographyModellerWrapperFactory.GetTopographyModellerWrapper();
            topographyModeller_Wrapper.SetTopographyModellerOptions(
                wkDir,
                sourcecsv,
                g.Xlo,
                g.Ylo,
                g.YRows,
                g.XCols,
                (g.Xhi - g.Xlo) / g.XCols,
                10,
                0.15,
                300,
                300,
                "");
            string demCsv = System.IO.Path.Combine(wkDir, "dem.csv");
            string lsmCsv = System.IO.Path.Combine(wkDir, "_Condensed_LSM_fuzzy_classes.csv");
            string relzAll = System.IO.Path.Combine(wkDir, "Relz_all.csv");
            System.IO.File.Delete(demCsv);
            System.IO.File.Delete(lsmCsv);
            // Relz_all.csv is cleared along with the other two outputs, so all three existence
            // checks below reflect this run only.
            System.IO.File.Delete(relzAll);
            topographyModeller_Wrapper.Run();
            if (System.IO.File.Exists(demCsv) && System.IO.File.Exists(lsmCsv) && System.IO.File.Exists(relzAll))
            {
                retVal = LoadALLTopographyModellerData(demCsv, lsmCsv, relzAll, g.XCols, g.YRows);
            }
            else
            {
                throw new Exception("The surface profiler didn't start running, probably it's not set up right on the computer.");
            }

            return retVal;
        }

        /// <summary>
        /// The header line comes first, then one elevation per line followed by a trailing comma,
        /// in the order of g.Points. Cells equal to the grid's null value are written as -9999, and
        /// the loaders exclude that value from Zlo.
        /// </summary>
        private void WriteOutTopographyModellerSourceCSV(string filename, Grid g)
        {
            System.IO.StreamWriter writer = new System.IO.StreamWriter(filename);
            writer.WriteLine("ID#ELEV,");
            foreach (GridPoint p in g.Points)
            {
                if (p.Value != g.NullValueFloat) writer.Write(p.Value.ToString());
                else writer.Write("-9999");
                writer.WriteLine(",");
            }

            // Closing flushes the writer; the modeller reads this file only after this method
            // returns.
            writer.Close();
        }

        /// <summary>
        /// Reads the DEM and LSM CSVs in lockstep, one line from each per step. Both files must
        /// list cells in the same order, with the sequence number in the third column of each.
        /// </summary>
        public TopographyModellerData LoadTopographyModellerData(string demCSV, string LSMCSV, int columns, int rows)
        {
            TopographyModellerData retVal = new TopographyModellerData();

            System.IO.StreamReader demReader = new System.IO.StreamReader(demCSV, System.Text.Encoding.ASCII);
            System.IO.StreamReader lsmReader = new System.IO.StreamReader(LSMCSV, System.Text.Encoding.ASCII);
            retVal.xCols = columns;
            retVal.yRows = rows;
            // Bounds start at the opposite extremes so the first point read sets every one of
            // them.
            retVal.Xlo = double.MaxValue;
            retVal.Xhi = double.MinValue;
            retVal.Ylo = double.MaxValue;
            retVal.Yhi = double.MinValue;
            retVal.Zlo = double.MaxValue;
            retVal.Zhi = double.MinValue;

            var retVal_points = new System.Collections.Generic.List<TopographyModellerPoint>();
            string demline;
            string[] demlineitems;
            string[] lsmlineitems;
            while (((demline = demReader.ReadLine()) != null))
            {
                // An LSM line is read for every DEM line, including the header. This keeps the two
                // readers on matching lines.
                lsmlineitems = lsmReader.ReadLine().Split(',');
                demlineitems = demline.Split(',');
                // A header is recognised by "SeqNo" in its third column rather than by its
                // position, so the check runs on every line.
                if (demlineitems[2] != "SeqNo") // we're not reading the header line.
                {
                    if (demlineitems[2] != lsmlineitems[2])
                    {
                        _messageBoxWrapper.Show("Loading DEMs and LSMs - sequence numbers are not the same. DEM = " + demlineitems[2] + " and LSM = " + lsmlineitems[2]);
                    }

                    TopographyModellerPoint p = new TopographyModellerPoint();
                    p.SeqNo = Convert.ToInt32(demlineitems[2]);
                    p.Row = Convert.ToInt32(demlineitems[3]);
                    // The file's row and column are 1-based; subtracting 1 makes them 0-based
                    // indexes into the lookup table below.
                    p.Row = p.Row - 1;
                    p.Column = Convert.ToInt32(demlineitems[4]);
                    p.Column = p.Column - 1;
                    p.Elev = Convert.ToDouble(demlineitems[5]);
                    p.Ddir = Convert.ToInt32(demlineitems[6]);
                    p.Drec = Convert.ToInt32(demlineitems[7]);
                    p.Upslope = Convert.ToInt32(demlineitems[8]);
                    p.ShedNo = Convert.ToInt32(demlineitems[9]);
                    p.ShedNow = Convert.ToInt32(demlineitems[10]);
                    p.Missing = Convert.ToBoolean(demlineitems[11]);
                    p.Edge = Convert.ToBoolean(demlineitems[12]);
                    p.Vol2Fl = Convert.ToDouble(demlineitems[13]);
                    p.Mm2Fl = Convert.ToDouble(demlineitems[14]);
                    p.Parea = Convert.ToInt32(demlineitems[15]);
                    p.easting = Convert.ToDouble(lsmlineitems[0]);
                    p.northing = Convert.ToDouble(lsmlineitems[1]);
                    p.MaxClass = lsmlineitems[4];
                    p.MaxCode = Convert.ToInt32(lsmlineitems[5]);
                    p.MaxValue = Convert.ToInt32(lsmlineitems[6]);
                    // "INVALID" in the ID column becomes 0; any other value must parse as a 16-bit
                    // integer or Convert throws.
                    if (lsmlineitems[7] == "INVALID") p.IDNo = 0; else p.IDNo = Convert.ToInt16(lsmlineitems[7]);
                    p.fourlandformscode = lsmlineitems[8];
                    if (p.easting < retVal.Xlo) retVal.Xlo = p.easting;
                    if (p.easting > retVal.Xhi) retVal.Xhi = p.easting;
                    if (p.northing < retVal.Ylo) retVal.Ylo = p.northing;
                    if (p.northing > retVal.Yhi) retVal.Yhi = p.northing;
                    if (p.Elev > retVal.Zhi) retVal.Zhi = p.Elev;
                    // Zlo skips the -9999 no-data marker so the minimum reflects real elevations.
                    // Zhi needs no such test because -9999 only raises it when every cell is
                    // missing.
                    if (p.Elev < retVal.Zlo && p.Elev != -9999) retVal.Zlo = p.Elev;
                    retVal_points.Add(p);
                }
            }

            demReader.Close();
            lsmReader.Close();
            retVal.points = retVal_points;

            // This should sort the points in the correct order so that they throw out a 2-d array correctly.
            TopographyModellerPoint[,] lookupTable = new TopographyModellerPoint[retVal.xCols, retVal.yRows];
            // Each point writes only the cell named by its own column and row, so the parallel
            // writes touch different cells unless two points share a position. In that case
            // whichever write lands last is kept.
            System.Threading.Tasks.Parallel.ForEach(retVal.points, (p) =>
            {
                lookupTable[p.Column, p.Row] = p;
            }
            );
            var new_tmPoints = new System.Collections.Generic.List<TopographyModellerPoint>();
            // Rows are the outer loop and columns the inner one, so a cell ends up at list index r
            // * xCols + c. For example, with xCols 100, row 2 column 5 lands at 205. A cell no
            // point filled is added as null.
            for (int r = 0; r < retVal.yRows; r++)
            {
                for (int c = 0; c < retVal.xCols; c++)
                {
                    new_tmPoints.Add(lookupTable[c, r]);
                }
            }

            retVal.points = new_tmPoints;
            lookupTable = null;

            return retVal;
        }

        /// <summary>
        /// Works like LoadTopographyModellerData, then adds the relief values from Relz_all.csv to
        /// the points already read, matched by sequence number.
        /// </summary>
        private ALLTopographyModellerData LoadALLTopographyModellerData(string demCSV, string LSMCSV, string relz_allCSV, int columns, int rows)
        {
            ALLTopographyModellerData retVal = new ALLTopographyModellerData();

            System.IO.StreamReader demReader = new System.IO.StreamReader(demCSV, System.Text.Encoding.ASCII);
            System.IO.StreamReader lsmReader = new System.IO.StreamReader(LSMCSV, System.Text.Encoding.ASCII);
            System.IO.StreamReader relzAllReader = new System.IO.StreamReader(relz_allCSV, System.Text.Encoding.ASCII);
            retVal.xCols = columns;
            retVal.yRows = rows;
            retVal.Xlo = double.MaxValue;
            retVal.Xhi = double.MinValue;
            retVal.Ylo = double.MaxValue;
            retVal.Yhi = double.MinValue;
            retVal.Zlo = double.MaxValue;
            retVal.Zhi = double.MinValue;

            var retVal_points = new System.Collections.Generic.List<TopographyModellerPoint>();
            string demline;
            string relzAllLine;
            string[] demlineitems;
            string[] lsmlineitems;
            string[] relzAllItems;
            while (((demline = demReader.ReadLine()) != null))
            {
                lsmlineitems = lsmReader.ReadLine().Split(',');
                demlineitems = demline.Split(',');
                if (demlineitems[2] != "SeqNo") // we're not reading the header line.
                {
                    if (demlineitems[2] != lsmlineitems[2])
                    {
                        _messageBoxWrapper.Show("Loading DEMs and LSMs - sequence numbers are not the same. DEM = " + demlineitems[2] + " and LSM = " + lsmlineitems[2]);
                    }

                    TopographyModellerPoint p = new TopographyModellerPoint();
                    p.SeqNo = Convert.ToInt32(demlineitems[2]);
                    p.Row = Convert.ToInt32(demlineitems[3]);
                    p.Row = p.Row - 1;
                    p.Column = Convert.ToInt32(demlineitems[4]);
                    p.Column = p.Column - 1;
                    p.Elev = Convert.ToDouble(demlineitems[5]);
                    p.Ddir = Convert.ToInt32(demlineitems[6]);
                    p.Drec = Convert.ToInt32(demlineitems[7]);
                    p.Upslope = Convert.ToInt32(demlineitems[8]);
                    p.ShedNo = Convert.ToInt32(demlineitems[9]);
                    p.ShedNow = Convert.ToInt32(demlineitems[10]);
                    p.Missing = Convert.ToBoolean(demlineitems[11]);
                    p.Edge = Convert.ToBoolean(demlineitems[12]);
                    p.Vol2Fl = Convert.ToDouble(demlineitems[13]);
                    p.Mm2Fl = Convert.ToDouble(demlineitems[14]);
                    p.Parea = Convert.ToInt32(demlineitems[15]);
                    p.easting = Convert.ToDouble(lsmlineitems[0]);
                    p.northing = Convert.ToDouble(lsmlineitems[1]);
                    p.MaxClass = lsmlineitems[4];
                    p.MaxCode = Convert.ToInt32(lsmlineitems[5]);
                    p.MaxValue = Convert.ToInt32(lsmlineitems[6]);
                    if (lsmlineitems[7] == "INVALID") p.IDNo = 0; else p.IDNo = Convert.ToInt16(lsmlineitems[7]);
                    p.fourlandformscode = lsmlineitems[8];
                    if (p.easting < retVal.Xlo) retVal.Xlo = p.easting;
                    if (p.easting > retVal.Xhi) retVal.Xhi = p.easting;
                    if (p.northing < retVal.Ylo) retVal.Ylo = p.northing;
                    if (p.northing > retVal.Yhi) retVal.Yhi = p.northing;
                    if (p.Elev > retVal.Zhi) retVal.Zhi = p.Elev;
                    if (p.Elev < retVal.Zlo && p.Elev != -9999) retVal.Zlo = p.Elev;
                    retVal_points.Add(p);
                }
            }

            demReader.Close();
            lsmReader.Close();

            int seqNo;
            TopographyModellerPoint p3;
            // Relz lines are matched by position rather than by search. Sequence number n is
            // expected at list index n - 1, so the points must have been read in SeqNo order
            // starting at 1.
            while ((relzAllLine = relzAllReader.ReadLine()) != null)
            {
                relzAllItems = relzAllLine.Split(',');
                if (relzAllItems[2] != "SeqNo")
                {
                    seqNo = Convert.ToInt32(relzAllItems[2]);
                    // For example, seqNo 1 reads index 0. ElementAt throws if seqNo is beyond the
                    // number of points read.
                    p3 = retVal_points.ElementAt(seqNo - 1);
                    // A point at the computed index whose SeqNo differs means the two files are
                    // out of step. The reader is closed and the load stops with an exception.
                    if (p3.SeqNo == seqNo)
                    {
                        p3.relz_z2st = Convert.ToDouble(relzAllItems[3]);
                        p3.relz_z2cr = Convert.ToDouble(relzAllItems[4]);
                        p3.relz_z2pit = Convert.ToDouble(relzAllItems[5]);
                        p3.relz_z2peak = Convert.ToDouble(relzAllItems[6]);
                        p3.relz_z2top = Convert.ToDouble(relzAllItems[7]);
                        p3.relz_zcr2st = Convert.ToDouble(relzAllItems[8]);
                        p3.relz_zpit2peak = Convert.ToDouble(relzAllItems[9]);
                        p3.relz_ztop2pit = Convert.ToDouble(relzAllItems[10]);
                        p3.relz_pctz2st = Convert.ToDouble(relzAllItems[11]);
                        p3.relz_pctz2pit = Convert.ToDouble(relzAllItems[12]);
                        p3.relz_pctz2top = Convert.ToDouble(relzAllItems[13]);
                        p3.relz_pmin2max = Convert.ToDouble(relzAllItems[14]);
                        p3.relz_n2st = Convert.ToDouble(relzAllItems[15]);
                        p3.relz_n2cr = Convert.ToDouble(relzAllItems[16]);
                        p3.relz_n2peak = Convert.ToDouble(relzAllItems[17]);
                    }
                    else
                    {
                        relzAllReader.Close();
                        throw new Exception("Sequence number offset is incorrect in generating Topography Modeler grids.");
                    }
                }
            }

            relzAllReader.Close();
            retVal.points = retVal_points;

            // The reorder runs only after the relz values are attached. Until then retVal_points
            // must stay in file order, because the index lookup above depends on it.
            TopographyModellerPoint[,] lookupTable = new TopographyModellerPoint[retVal.xCols, retVal.yRows];
            System.Threading.Tasks.Parallel.ForEach(retVal.points, (p) =>
            {
                lookupTable[p.Column, p.Row] = p;
            }
            );
            var new_tmPoints = new System.Collections.Generic.List<TopographyModellerPoint>();
            for (int r = 0; r < retVal.yRows; r++)
            {
                for (int c = 0; c < retVal.xCols; c++)
                {
                    new_tmPoints.Add(lookupTable[c, r]);
                }
            }

            retVal.points = new_tmPoints;
            lookupTable = null;

            return retVal;
        }

        /// <summary>
        /// Each (group, map) pair names one output grid: the group selects an output set of the
        /// modeller result, and the map selects a property on its points. Grids are written to
        /// destinationDirectory under the names CreateMap gives them.
        /// </summary>
        public void RunOnDemandMapGeneration(
            Grid elevationGrid,
            GrdFile mask,
            List<(string group, string map)> maps,
            string destinationDirectory)
        {
            // Every requested map starts as an empty clone of the elevation grid. ToDictionary
            // throws if the same (group, map) pair is requested twice.
            var mapDictionary = maps.ToDictionary(
                map => (map.group, map.map),
                map => CreateMap(elevationGrid, map.group, map.map));
            string wkDir = Path.GetTempPath();
            string sourcecsv = Path.Combine(wkDir, "TopographyModellerSource.csv");
            WriteOutTopographyModellerSourceCSV(sourcecsv, elevationGrid);
            TopographyModeller_Wrapper topographyModeller_Wrapper = _topographyModellerWrapperFactory.GetTopographyModellerWrapper();
            topographyModeller_Wrapper.SetTopographyModellerOptions(
                 wkDir,
                 sourcecsv,
                 elevationGrid.Xlo,
                 elevationGrid.Ylo,
                 elevationGrid.YRows,
                 elevationGrid.XCols,
                 (elevationGrid.Xhi - elevationGrid.Xlo) / elevationGrid.XCols,
                 10,
                 0.15,
                 300,
                 300,
                 "");

            // This path reads the wrapper's returned result, not the CSV files, so no output files
            // are deleted or checked first.
            TopographyModeller_Wrapper_Result result = topographyModeller_Wrapper.Run();

            #region Process and Export Each Map

            // Each call fills only the grids whose group matches its own group name; groups that
            // were not requested cost a pass over their points but add nothing.
            ProcessCondensedLSMFuzzyClassesPoints(elevationGrid, mask, mapDictionary, result);
            ProcessDemPoints(elevationGrid, mask, mapDictionary, result);
            ProcessFillPoints(elevationGrid, mask, mapDictionary, result);
            ProcessFormAllPoints(elevationGrid, mask, mapDictionary, result);
            ProcessIDemPoints(elevationGrid, mask, mapDictionary, result);
            ProcessIPitPoints(elevationGrid, mask, mapDictionary, result);
            ProcessLenPoints(elevationGrid, mask, mapDictionary, result);
            ProcessMoldPoints(elevationGrid, mask, mapDictionary, result);
            ProcessPitPoints(elevationGrid, mask, mapDictionary, result);
            ProcessPondPoints(elevationGrid, mask, mapDictionary, result);
            ProcessRelzAllPoints(elevationGrid, mask, mapDictionary, result);
            ProcessVoldPoints(elevationGrid, mask, mapDictionary, result);

            // The grids hold only the points added above, so range updates must come before Zlo
            // and Zhi are copied into the colour settings.
            foreach (var map in mapDictionary)
            {
                // Both range updates run before GridGdw reads Zlo and Zhi; reversing them with the
                // lines below would copy stale bounds.
                GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(map.Value);
                GridUpdateXYZLoAndHi.UpdateZloAndZhi(map.Value);
                map.Value.GridColTab.Colors = GridColTabColorMap_ToListOfSKColorsConverter.ToListOfSKColors(GridColTabColorMap_Factory.GetGridColTabColorMap(GridColorMapTypes.Rainbow));
                map.Value.GridGdw.MinDataValue = map.Value.Zlo;
                map.Value.GridGdw.MaxDataValue = map.Value.Zhi;
                map.Value.GridGdw.Units = "";
                // Files go to destinationDirectory under the grid's FileName, which CreateMap
                // built from the group and map names.
                GridSaver.SaveGrid(map.Value, Path.Combine(destinationDirectory, map.Value.FileName), true);
            }

            #endregion
        }

        /// <summary>
        /// This pattern repeats in every Process*Points method: pull one output group from the full
        /// result, read the mask values once, and hand each point with its own easting and northing
        /// to ProcessPoint.
        /// </summary>
        private static void ProcessCondensedLSMFuzzyClassesPoints(
            Grid elevationGrid,
            GrdFile mask,
            Dictionary<(string GroupName, string MapName), Grid> mapDictionary,
            TopographyModeller_Wrapper_Result landMapRResult)
        {
            // The group string must match the group half of the requested keys exactly, or no
            // property of these points is ever mapped.
            string currentMapGroup = "CondensedLSMFuzzyClasses";

            var items = LandMapRHelper.GetCondensedLSMFuzzyClassesPoints(landMapRResult.FullResults);
            // Stays null when there is no mask; ProcessPoint then skips the mask test, so the null
            // array is never indexed.
            var maskMap = mask?.Map.GetMapValues();
            var nullFloatValue = Utils.NullValueFloat();

            foreach (var point in items)
            {
                ProcessPoint(mapDictionary, elevationGrid, mask, maskMap, currentMapGroup, point.Easting, point.Northing, nullFloatValue, point);
            }
        }

        /// <summary>
        /// DEM points are placed by their order in the result rather than by coordinates, so a
        /// running index is passed instead of easting and northing.
        /// </summary>
        private static void ProcessDemPoints(
            Grid elevationGrid,
            GrdFile mask,
            Dictionary<(string GroupName, string MapName), Grid> mapDictionary,
            TopographyModeller_Wrapper_Result landMapRResult)
        {
            string currentMapGroup = "Dem";
            var demPoints = LandMapRHelper.GetDemPoints(landMapRResult.FullResults);
            var maskMap = mask?.Map.GetMapValues();
            var nullFloatValue = Utils.NullValueFloat();
            var pointID = 0;
            foreach (var point in demPoints)
            {
                ProcessPoint(mapDictionary, elevationGrid, mask, maskMap, currentMapGroup, pointID, nullFloatValue, point);
                // The index must go up by one for every point, including masked-out ones.
                // Otherwise later points would shift to the wrong cells.
                pointID++;
            }
        }

        private static void ProcessFillPoints(
            Grid elevationGrid,
            GrdFile mask,
            Dictionary<(string GroupName, string MapName), Grid> mapDictionary,
            TopographyModeller_Wrapper_Result landMapRResult)
        {
            string currentMapGroup = "Fill";

            var items = LandMapRHelper.GetFillPoints(landMapRResult.FullResults);
            var maskMap = mask?.Map.GetMapValues();
            var nullFloatValue = Utils.NullValueFloat();

            foreach (var point in items)
            {
                ProcessPoint(mapDictionary, elevationGrid, mask, maskMap, currentMapGroup, point.Easting, point.Northing, nullFloatValue, point);
            }
        }

        private static void ProcessFormAllPoints(
            Grid elevationGrid,
            GrdFile mask,
            Dictionary<(string GroupName, string MapName), Grid> mapDictionary,
            TopographyModeller_Wrapper_Result landMapRResult)
        {
            string currentMapGroup = "FormAll";

            var items = LandMapRHelper.GetFormAllPoints(landMapRResult.FullResults);
            var maskMap = mask?.Map.GetMapValues();
            var nullFloatValue = Utils.NullValueFloat();

            foreach (var point in items)
            {
                ProcessPoint(mapDictionary, elevationGrid, mask, maskMap, currentMapGroup, point.Easting, point.Northing, nullFloatValue, point);
            }
        }

        private static void ProcessIDemPoints(
            Grid elevationGrid,
            GrdFile mask,
            Dictionary<(string GroupName, string MapName), Grid> mapDictionary,
            TopographyModeller_Wrapper_Result landMapRResult)
        {
            string currentMapGroup = "IDem";

            var items = LandMapRHelper.GetIDemPoints(landMapRResult.FullResults);
            var maskMap = mask?.Map.GetMapValues();
            var nullFloatValue = Utils.NullValueFloat();

            foreach (var point in items)
            {
                ProcessPoint(mapDictionary, elevationGrid, mask, maskMap, currentMapGroup, point.Easting, point.Northing, nullFloatValue, point);
            }
        }

        private static void ProcessIPitPoints(
            Grid elevationGrid,
            GrdFile mask,
            Dictionary<(string GroupName, string MapName), Grid> mapDictionary,
            TopographyModeller_Wrapper_Result landMapRResult)
        {
            string currentMapGroup = "IPit";

            var items = LandMapRHelper.GetIPitPoints(landMapRResult.FullResults);
            var maskMap = mask?.Map.GetMapValues();
            var nullFloatValue = Utils.NullValueFloat();

            foreach (var point in items)
            {
                ProcessPoint(mapDictionary, elevationGrid, mask, maskMap, currentMapGroup, point.Easting, point.Northing, nullFloatValue, point);
            }
        }

        private static void ProcessLenPoints(
            Grid elevationGrid,
            GrdFile mask,
            Dictionary<(string GroupName, string MapName), Grid> mapDictionary,
            TopographyModeller_Wrapper_Result landMapRResult)
        {
            string currentMapGroup = "Len";

            var items = LandMapRHelper.GetLenPoints(landMapRResult.FullResults);
            var maskMap = mask?.Map.GetMapValues();
            var nullFloatValue = Utils.NullValueFloat();

            foreach (var point in items)
            {
                ProcessPoint(mapDictionary, elevationGrid, mask, maskMap, currentMapGroup, point.Easting, point.Northing, nullFloatValue, point);
            }
        }

        private static void ProcessMoldPoints(
            Grid elevationGrid,
            GrdFile mask,
            Dictionary<(string GroupName, string MapName), Grid> mapDictionary,
            TopographyModeller_Wrapper_Result landMapRResult)
        {
            string currentMapGroup = "Mold";

            var items = LandMapRHelper.GetMoldPoints(landMapRResult.FullResults);
            var maskMap = mask?.Map.GetMapValues();
            var nullFloatValue = Utils.NullValueFloat();

            foreach (var point in items)
            {
                ProcessPoint(mapDictionary, elevationGrid, mask, maskMap, currentMapGroup, point.Easting, point.Northing, nullFloatValue, point);
            }
        }

        private static void ProcessPitPoints(
            Grid elevationGrid,
            GrdFile mask,
            Dictionary<(string GroupName, string MapName), Grid> mapDictionary,
            TopographyModeller_Wrapper_Result landMapRResult)
        {
            string currentMapGroup = "Pit";

            var items = LandMapRHelper.GetPitPoints(landMapRResult.FullResults);
            var maskMap = mask?.Map.GetMapValues();
            var nullFloatValue = Utils.NullValueFloat();

            foreach (var point in items)
            {
                ProcessPoint(mapDictionary, elevationGrid, mask, maskMap, currentMapGroup, point.Easting, point.Northing, nullFloatValue, point);
            }
        }

        private static void ProcessPondPoints(
            Grid elevationGrid,
            GrdFile mask,
            Dictionary<(string GroupName, string MapName), Grid> mapDictionary,
            TopographyModeller_Wrapper_Result landMapRResult)
        {
            string currentMapGroup = "Pond";

            var items = LandMapRHelper.GetPondPoints(landMapRResult.FullResults);
            var maskMap = mask?.Map.GetMapValues();
            var nullFloatValue = Utils.NullValueFloat();

            foreach (var point in items)
            {
                ProcessPoint(mapDictionary, elevationGrid, mask, maskMap, currentMapGroup, point.Easting, point.Northing, nullFloatValue, point);
            }
        }

        private static void ProcessRelzAllPoints(
            Grid elevationGrid,
            GrdFile mask,
            Dictionary<(string GroupName, string MapName), Grid> mapDictionary,
            TopographyModeller_Wrapper_Result landMapRResult)
        {
            string currentMapGroup = "RelzAll";

            var items = LandMapRHelper.GetRelzAllPoints(landMapRResult.FullResults);
            var maskMap = mask?.Map.GetMapValues();
            var nullFloatValue = Utils.NullValueFloat();

            foreach (var point in items)
            {
                ProcessPoint(mapDictionary, elevationGrid, mask, maskMap, currentMapGroup, point.Easting, point.Northing, nullFloatValue, point);
            }
        }

        private static void ProcessVoldPoints(
            Grid elevationGrid,
            GrdFile mask,
            Dictionary<(string GroupName, string MapName), Grid> mapDictionary,
            TopographyModeller_Wrapper_Result landMapRResult)
        {
            string currentMapGroup = "Vold";

            var items = LandMapRHelper.GetVoldPoints(landMapRResult.FullResults);
            var maskMap = mask?.Map.GetMapValues();
            var nullFloatValue = Utils.NullValueFloat();

            foreach (var point in items)
            {
                ProcessPoint(mapDictionary, elevationGrid, mask, maskMap, currentMapGroup, point.Easting, point.Northing, nullFloatValue, point);
            }
        }

        /// <summary>
        /// Turns a running index into a position and forwards it to the coordinate overload. With
        /// XCols 100 and pointID 250, gridRow is 50 and gridColumn is 2. Easting becomes Xlo + 50 *
        /// XResolution, and northing becomes Yhi + 2 * YResolution.
        /// </summary>
        private static void ProcessPoint(
            Dictionary<(string GroupName, string MapName), Grid> mapDictionary,
            Grid grid,
            GrdFile mask,
            float[] maskMap,
            string mapGroup,
            int pointID,
            float nullFloatValue,
            object point)
        {
            var gridRow = pointID % grid.XCols;
            var gridColumn = pointID / grid.XCols;
            var easting = grid.Xlo + (gridRow * grid.XResolution);
            var northing = grid.Yhi + (gridColumn * grid.YResolution);
            ProcessPoint(mapDictionary, grid, mask, maskMap, mapGroup, easting, northing, nullFloatValue, point);
        }

        /// <summary>
        /// Reflection over the point's public properties lets one routine serve every output group.
        /// A property becomes grid values only when (mapGroup, property name) was requested.
        /// </summary>
        private static void ProcessPoint(
            Dictionary<(string GroupName, string MapName), Grid> mapDictionary,
            Grid grid,
            GrdFile mask,
            float[] maskMap,
            string mapGroup,
            double easting,
            double northing,
            float nullFloatValue,
            object point)
        {
            // With no mask, every point is kept; otherwise the point must land on a non-null mask
            // cell.
            if (mask == null || IsPointInMask(mask, maskMap, easting, northing, nullFloatValue))
            {
                var properties = point.GetType().GetProperties();
                foreach (var property in properties)
                {
                    if (mapDictionary.ContainsKey((mapGroup, property.Name)))
                    {
                        // Only requested properties are converted, so a property whose value
                        // cannot become a double throws only if that map was asked for.
                        var value = Convert.ToDouble(property.GetValue(point));
                        AddPoint(grid, mapDictionary[(mapGroup, property.Name)].Points, easting, northing, value);
                    }
                }
            }
        }

        /// <summary>
        /// Maps the position to fractions of the mask's extent and looks up the mask cell there.
        /// Positions outside the extent, or on a cell holding the null value, count as outside the
        /// mask.
        /// </summary>
        private static bool IsPointInMask(GrdFile mask, float[] maskMap, double easting, double northing, float nullFloatValue)
        {
            var pointInMask = true;
            if (mask != null)
            {
                var uv = GeometryHelperGeneric.GetUVAtRealWorldPosition(easting, northing, mask.Yhi, mask.Ylo, mask.Xlo, mask.Xhi);

                // Only fractions in [0, 1) are in range, so a point exactly on the upper edge
                // counts as outside.
                if ((uv.X >= 0 && uv.X < 1) && (uv.Y >= 0 && uv.Y < 1))
                {
                    var x = (int)Math.Floor(uv.X * mask.Nx);
                    var y = (int)Math.Floor(uv.Y * mask.Ny);
                    // Row-major lookup. For example, with Nx 200 and Ny 100, fractions of 0.5 and
                    // 0.25 give x 100 and y 25, which is index 25 * 200 + 100 = 5100.
                    var value = maskMap[(y * mask.Nx) + x];
                    if (value == nullFloatValue) pointInMask = false;
                }
                else
                {
                    pointInMask = false;
                }
            }

            return pointInMask;
        }

        /// <summary>
        /// Builds a grid point at the given position, sets both Value and Z to the mapped value,
        /// and appends it to the target map's list.
        /// </summary>
        private static void AddPoint(Grid grid, List<GridPoint> points, double easting, double northing, double value)
        {
            // XPos counts cells from Xlo. YPos is flipped so the top row is 0: with Ylo 0,
            // YResolution 10 and YRows 50, northing 490 gives 49 cells and YPos 0, while northing
            // 0 gives YPos 49.
            var point = new GridPoint()
            {
                X = easting,
                Y = northing,
                XPos = (int)Math.Round((easting - grid.Xlo) / grid.XResolution),
                YPos = grid.YRows - (int)Math.Round(Math.Abs((northing - grid.Ylo) / grid.YResolution)) - 1,
                Value = value,
                Z = value
            };

            // Only negative positions are clamped to 0; positions past the last column or row are
            // kept as computed.
            if (point.XPos < 0) point.XPos = 0;
            if (point.YPos < 0) point.YPos = 0;

            points.Add(point);
        }

        /// <summary>
        /// Cloning keeps the elevation grid's extent and resolution. The file name is
        /// group_map.grd, the colour map is rainbow with two decimals, and the point list is
        /// emptied so only the points ProcessPoint adds end up in the saved grid.
        /// </summary>
        public Grid CreateMap(Grid elevationGrid, string group, string map)
        {
            Grid g = GridCloner.Clone(elevationGrid);
            g.FileName = group + "_" + map + ".grd";
            g.Units = "";
            g.LegendSettings = new GridLegendSettings() { ColorMap = GridColorMapTypes.Rainbow };
            g.DecimalPrecision = 2;
            g.Points = new List<GridPoint>();

            return g;
        }
    }
}
