/*
 * Writes a grid to disk as three files side by side: the .grd file, a colour table with the
 * .COL_TAB extension and a .gdw file. Every public overload ends in SaveGrid2, which rejects a
 * null grid, returns without saving on a blank filename, optionally asks before overwriting,
 * expands a sparse grid to a full copy, refreshes the value range and, for custom colour limits,
 * builds a thematic range before the files are written.
 */
using CropRecordsPCL.Helper;
using System;
using System.IO;
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;
using CropRecordsPCL.GIS.SurferGrid.GRD;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridSaver
    {
        /// <summary>
        /// a sparse grid is converted to a full grid before it is saved
        /// </summary>
        /// <param name="suppliedGrid"></param>
        /// <param name="filename"></param>
        /// <param name="updateZHiAndZLoRange"></param>
        public static void SaveGrid(this Grid suppliedGrid, string filename, bool updateZHiAndZLoRange = true)
        {
            // Never prompts before overwriting and passes no warning delegate, so a blank filename
            // returns silently.
            SaveGrid(suppliedGrid, filename, false, null, null, updateZHiAndZLoRange);
        }

        public static void SaveGridWithGridThematicRange(this Grid suppliedGrid, string filename, bool updateZHiAndZLoRange, GridThematicRange gridThematicRange)
        {

            SaveGrid2(suppliedGrid, filename, false, null, null, updateZHiAndZLoRange, gridThematicRange);


        }

        public static void SaveGrid(this Grid suppliedGrid, string filename, bool warnOverwrite, SaveGridPromptBeforeOverwritingDelegate promptBeforeOverwritingDelegate, ShowWarningDelegate saveGridShowWarningDelegate, bool updateZHiAndZLoRange = true)
        {

            SaveGrid2(suppliedGrid, filename, warnOverwrite, promptBeforeOverwritingDelegate, saveGridShowWarningDelegate, updateZHiAndZLoRange, null);
        }

        private static void SaveGrid2(this Grid suppliedGrid, string filename, bool warnOverwrite, SaveGridPromptBeforeOverwritingDelegate promptBeforeOverwritingDelegate, ShowWarningDelegate saveGridShowWarningDelegate, bool updateZHiAndZLoRange, GridThematicRange gridThematicRange)
        {
            if (suppliedGrid == null)
            {
                throw new Exception("Can't save a null grid.");
            }
            if (String.IsNullOrWhiteSpace(filename))
            {
                if (saveGridShowWarningDelegate != null)
                {
                    saveGridShowWarningDelegate("Save grid filename is empty - not saving.");
                }
                return;
            }

            // Without a prompt delegate the existing file is overwritten even when warnOverwrite
            // is true; the save stops only when the delegate returns false.
            if (warnOverwrite && File.Exists(filename))
            {
                if (promptBeforeOverwritingDelegate != null)
                {
                    if (!promptBeforeOverwritingDelegate(filename))
                    {
                        return;
                    }
                }
            }

            // A sparse grid is saved from a converted copy, but a full grid is used as given, so
            // the range refresh below changes the caller's own grid object.
            Grid grid = suppliedGrid.GridTypeSparse ? GridSparseToFullConverter.CloneAndConvertSparseGridToFull(suppliedGrid) : suppliedGrid;

            if (updateZHiAndZLoRange)     //new files created by points don't seem to be outputing the correct range within the grd file, this should be on all the time ... but there might be reasons why it's expensive?
            {
                GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);
            }

            // A range supplied by the caller is used as it is; otherwise one is built only in
            // custom-limits mode, with the EqualInterval type.
            if (gridThematicRange == null && grid.LegendSettings.ColorMapMode == GridColorMapMode.UseCustomLimits)
            {
                gridThematicRange = CropRecordsPCL.GIS.SurferGrid.ThematicRanges.GridThematicRangeFinder.GetGridThematicRange(grid, grid.LegendSettings.ColorMap, 255, CropRecordsPCL.GIS.SurferGrid.ThematicRanges.ThematicRangeType.EqualInterval, false);
            }

            SaveGrdGdwAndColTabFiles(grid, filename, gridThematicRange);
        }

        private static void SaveGrdGdwAndColTabFiles(Grid g, string filename, GridThematicRange gridThematicRange)
        {
            // The folders for the path are created first, and then the .grd, colour table and .gdw
            // files are written in that order.
            FilePaths_Helper.MakeFoldersIfTheyDontExist(filename);
            WriteOutTheGrdFile(filename, g);
            WriteOutTheColTabFile(filename, g, gridThematicRange);
            WriteOutTheGDWFile(filename, g);
        }


        private static void WriteOutTheGrdFile(string grdFilePath, Grid g)
        {
            GridGrdSaver.SaveGRD(g, grdFilePath);
        }

        private static void WriteOutTheGDWFile(string grdFilePath, Grid g)
        {
            // Every '.grd' in the path is replaced regardless of letter case, so 'Field.GRD'
            // becomes 'Field.gdw'.
            string gdwFilePath = grdFilePath.Replace(".grd", ".gdw", StringComparison.OrdinalIgnoreCase);
            GridGDWSaver.SaveGDW(g, gdwFilePath);
        }

        private static void WriteOutTheColTabFile(string grdFilePath, Grid g, GridThematicRange gridThematicRange)
        {
            string colTabFilePath = grdFilePath.Replace(".grd", ".COL_TAB", StringComparison.OrdinalIgnoreCase);
            GridColTab_Saver.SaveCol_Tab(g, colTabFilePath, g.LegendSettings.ColorMap, gridThematicRange);
        }
    }
}
