/*
 * Cuts a grid's file path back to the folder that holds one of a fixed set of known data
 * subfolders (MobileApp, PointData, MapsData, ZoneMaps, Images, ModData, ZoneOutputArchives) and
 * returns that parent path. The folder name is found with a case-insensitive Contains check, then
 * a regex keeps everything before the first "\<Folder>\" segment. For example,
 * "C:\Farm\MapsData\yield.grd" gives "C:\Farm". An empty FileName, or a path with none of the
 * keywords, is logged and thrown as an exception.
 */
using System;
using System.Reflection;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridBasePathFinder
    {
        public static string BasePath(this Grid grid)
        {
            if (grid.FileName != "")
            {
                string filename = grid.FileName;
                // The keywords are tested in this fixed order and the first hit wins, so a path
                // containing both "\MobileApp\" and "\MapsData\" is cut at MobileApp. Each test
                // matches any substring, so "images" also hits a file name that merely contains
                // that word.
                if (filename.ToLower().Contains("mobileapp"))
                {
                    // The lazy group stops at the first "\MobileApp\" in the path. The regex
                    // spells the folder with its exact casing, although the Contains test above
                    // ignores case.
                    return SimpleRegex.firstGroupMatchJustLikeInPerl(filename, $@"(.*?)\\MobileApp\\.*");
                }
                else if (filename.ToLower().Contains("pointdata"))
                {
                    return SimpleRegex.firstGroupMatchJustLikeInPerl(filename, $@"(.*?)\\PointData\\.*");
                }
                else if (filename.ToLower().Contains("mapsdata"))
                {
                    return SimpleRegex.firstGroupMatchJustLikeInPerl(filename, $@"(.*?)\\MapsData\\.*");
                }
                else if (filename.ToLower().Contains("zonemaps"))
                {
                    return SimpleRegex.firstGroupMatchJustLikeInPerl(filename, $@"(.*?)\\ZoneMaps\\.*");
                }
                else if (filename.ToLower().Contains("images"))
                {
                    return SimpleRegex.firstGroupMatchJustLikeInPerl(filename, $@"(.*?)\\Images\\.*");
                }
                else if (filename.ToLower().Contains("moddata"))
                {
                    return SimpleRegex.firstGroupMatchJustLikeInPerl(filename, $@"(.*?)\\ModData\\.*");
                }
                else if (filename.ToLower().Contains("zoneoutputarchives"))
                {
                    return SimpleRegex.firstGroupMatchJustLikeInPerl(filename, $@"(.*?)\\ZoneOutputArchives\\.*");
                }
                else
                {
                    var errorMessage = $@"Couldn't derive the Line Shapefile boundary file from grid path {grid.FileName}.";
                    TimeStamped.WriteLine($@"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: {errorMessage}");
                    throw new Exception(errorMessage);
                }
            }
            else
            {
                // Only the empty string is rejected here. Any other name goes on to the keyword
                // tests.
                throw new Exception("Error sE75qd9u4di4inZ8fdar: Grid filename (" + grid.FileName + ") doesn't exist.");
            }
        }
    }
}
