/*
 * Copies an elevation grid and its two companion files from a MapsData folder into a MobileApp
 * folder under a base path, using the fixed names Elevation.grd, Elevation.gdw and
 * Elevation.COL_TAB. Two public entry points choose whether an existing MobileApp grid is
 * overwritten. The shared routine then tries four source names in order and copies from the first
 * one it finds. Paths are joined with backslash separators.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace CropRecordsPCL.Models.FileSync
{

    public static class GKFieldTopicOperations
    {
        private static void MoveElevationGridToMobileAppsFolder(string basePath, string lidarPath)
        {
            // Swaps a trailing .grd, in any case, for each companion extension; for example
            // MapsData\Lidar.grd gives MapsData\Lidar.gdw and MapsData\Lidar.COL_TAB.
            string gwdPath = Regex.Replace(lidarPath, ".grd$", ".gdw", RegexOptions.IgnoreCase);
            string colPath = Regex.Replace(lidarPath, ".grd$", ".COL_TAB", RegexOptions.IgnoreCase);

            // All three source files must exist; if any one is missing, nothing is copied.
            if (System.IO.File.Exists(basePath + "\\" + lidarPath) && System.IO.File.Exists(basePath + "\\" + gwdPath) && System.IO.File.Exists(basePath + "\\" + colPath))
            {
                // Each copy overwrites an existing target (the true argument); the MobileApp
                // folder itself is not created here.
                System.IO.File.Copy(
                    basePath + "\\" + lidarPath,
                    basePath + "\\MobileApp\\Elevation.grd", true);


                System.IO.File.Copy(
                   basePath + "\\" + gwdPath,
                    basePath + "\\MobileApp\\Elevation.gdw", true);

                System.IO.File.Copy(
                   basePath + "\\" + colPath,
                    basePath + "\\MobileApp\\Elevation.COL_TAB", true);
            }
        }
        public static void MoveElevationGridToMobileAppsFolderAndOverwrite(string basePath)
        {
            MoveElevationGridToMobileAppsFolderWithOverwriteOption(basePath, true);
        }
        public static void MoveElevationGridToMobileAppsFolderIfDoesntAlreadyExist(string basePath)
        {
            MoveElevationGridToMobileAppsFolderWithOverwriteOption(basePath, false);
        }
        private static void MoveElevationGridToMobileAppsFolderWithOverwriteOption(string basePath, bool overwrite)
        {
            // Looks for both Elevation.grd and elevation.grd in MobileApp. With overwrite false,
            // either one being present ends the call; with overwrite true, these checks have no
            // effect.
            if (System.IO.File.Exists(basePath + "\\" + "MobileApp\\Elevation.grd"))
            {
                if (!overwrite)
                {
                    return;
                }
            }
            else if (System.IO.File.Exists(basePath + "\\" + "MobileApp\\elevation.grd"))
            {
                //if overwrite is false and the file exists whether all lowercase or uppercase
                if (!overwrite)
                {
                    return;
                }
            }
            // Source candidates are tried in this order: Elevation.grd, elevation.grd, Lidar.grd,
            // lidar.grd. The first one found is used even if its companions are missing; in that
            // case nothing is copied and the later names are not tried.
            string lidarPath = "MapsData\\Elevation.grd";
            if (System.IO.File.Exists(basePath + "\\" + lidarPath))
            {
                MoveElevationGridToMobileAppsFolder(basePath, lidarPath);
                return;
            }

            lidarPath = "MapsData\\elevation.grd";
            if (System.IO.File.Exists(basePath + "\\" + lidarPath))
            {
                MoveElevationGridToMobileAppsFolder(basePath, lidarPath);
                return;
            }


            lidarPath = "MapsData\\Lidar.grd";
            if (System.IO.File.Exists(basePath + "\\" + lidarPath))
            {
                MoveElevationGridToMobileAppsFolder(basePath, lidarPath);
                return;
            }

            lidarPath = "MapsData\\lidar.grd";
            if (System.IO.File.Exists(basePath + "\\" + lidarPath))
            {
                MoveElevationGridToMobileAppsFolder(basePath, lidarPath);
            }

        }






    }

}
