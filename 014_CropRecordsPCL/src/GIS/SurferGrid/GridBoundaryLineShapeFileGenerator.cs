/*
 * Locates the boundary shapefile for a grid by probing the disk. It starts from the base path
 * found by GridBasePathFinder and takes that path's last folder name as the field name. From this
 * it builds candidate names that differ only in how a field number is written: "(12) North" versus
 * "12 North". Each candidate is then tried in MapsData under several suffixes, and a generic
 * Boundary.shp is the fallback. The first path that exists is returned. If none exists, or the
 * grid has no file name, it logs and throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.GIS.SurferGrid
{

    public static class GridBoundaryLineShapeFileGenerator
    {
        public static string FindBoundaryLineShapefile(this Grid grid)
        {
            if (grid.FileName != "")
            {
                var basePath = GridBasePathFinder.BasePath(grid);
                var potentialFilenames = new List<string>();
                // BasePath itself throws when it can't match a known folder, so this branch only
                // catches a match that came back empty.
                if (basePath == null || string.IsNullOrEmpty(basePath))
                {
                    throw new Exception("Error bX6ko4vs3Eos7S9K9hew: Didn't derive base path from grid file name " + grid.FileName + ".");
                }
                else
                {
                    string possibleBoundaryFilename = SimpleRegex.firstGroupMatchJustLikeInPerl(basePath, @".*\\(.*?)$");
                    potentialFilenames.Add(possibleBoundaryFilename);
                    // The raw folder name is always the first candidate. A parenthesised number
                    // such as "(12) North Field" also yields "12 North Field", made by removing
                    // only the first "(" and the first ")".
                    if (SimpleRegex.regexMatches(possibleBoundaryFilename, @".*?\(\d+\).*"))
                    {
                        Regex openRegex = new Regex(Regex.Escape("("));
                        Regex closeRegex = new Regex(Regex.Escape(")"));
                        string noOpen = openRegex.Replace(possibleBoundaryFilename, "", 1);
                        string noClose = closeRegex.Replace(noOpen, "", 1);
                        TimeStamped.WriteLine($@"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: asdf");
                        potentialFilenames.Add(noClose);                    
                    }
                    else if (SimpleRegex.regexMatches(possibleBoundaryFilename, @".*?\d+.*"))
                    {
                        // These patterns run on the last path segment, so the number is the first
                        // digit run in the field name.
                        string number = SimpleRegex.firstGroupMatchJustLikeInPerl(possibleBoundaryFilename, @"\s*?(\d+).*");
                        // For an unparenthesised number, the candidates are rebuilt with
                        // parentheses around it. "12 North Field" gives number "12", space " " and
                        // name "North Field", so both forms equal "(12) North Field" and it is
                        // added once. With two spaces, the single-space form is tried first and
                        // the original spacing second.
                        string space = SimpleRegex.firstGroupMatchJustLikeInPerl(possibleBoundaryFilename, @"\s*?\d+(\s+).*");
                        string name = SimpleRegex.firstGroupMatchJustLikeInPerl(possibleBoundaryFilename, @"\s*?\d+\s+(.*)$");
                        string withSpace = $"({number}){space}{name}";
                        string withoutSpace = $"({number}) {name}";
                        if (withSpace == withoutSpace)
                        {
                            potentialFilenames.Add(withSpace);
                        }
                        else
                        {
                            potentialFilenames.Add(withoutSpace);
                            potentialFilenames.Add(withSpace);
                        }
                        TimeStamped.WriteLine($@"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: asdf");
                    }

                    // Candidates are tried in the order they were added, and each one runs through
                    // the full set of file-name probes before the next candidate.
                    foreach (var potentialFilename in potentialFilenames)
                    {
                        string shapefilePath = basePath + "\\MapsData\\" + potentialFilename + " bnd.shp";
                        if (File.Exists(shapefilePath))
                        {
                            return shapefilePath;
                        }
                        // This strips a leading "digits + space" prefix, so "12 North Field" gives
                        // "North Field". Parenthesised candidates don't match that prefix. The
                        // stripped forms are tried only when this yields non-blank text.
                        string potentialFilenameNoNumber = SimpleRegex.firstGroupMatchJustLikeInPerlNoError(potentialFilename, @"^\d+ (.*?)$");
                        
                        if (!String.IsNullOrWhiteSpace(potentialFilenameNoNumber))
                        {
                            string shapefilePath2 = basePath + "\\MapsData\\" + potentialFilenameNoNumber + " bnd.shp";
                            if (File.Exists(shapefilePath2))
                            {
                                return shapefilePath2;
                            }
                            string shapefilePath3 = basePath + "\\MapsData\\" + potentialFilenameNoNumber + "_bnd.shp";
                            if (File.Exists(shapefilePath3))
                            {
                                return shapefilePath3;
                            }
                            string shapefilePath4 = basePath + "\\MapsData\\" + potentialFilenameNoNumber + "_bounds.shp";
                            if (File.Exists(shapefilePath4))
                            {
                                return shapefilePath4;
                            }
                            var filenameNumber = SimpleRegex.firstGroupMatchJustLikeInPerl(potentialFilename, @"^(\d+) .*");
                            // This form joins the number directly to the name, with no space:
                            // "12North Field_bnd.shp".
                            var fieldNoNumber = $@"{basePath}\MapsData\{filenameNumber}{potentialFilenameNoNumber}_bnd.shp";
                            if (File.Exists(fieldNoNumber))
                            {
                                return fieldNoNumber;
                            }
                        }

                        // This fixed fallback is checked after each candidate, so it can win
                        // before later candidates are tried.
                        string boundaryExactPath = basePath + "\\MapsData\\Boundary.shp";
                        if (File.Exists(boundaryExactPath))
                        {
                            return boundaryExactPath;
                        }
                    }

                    var errorMessage = $@"Couldn't derive the Line Shapefile boundary file from grid path {grid.FileName}.";
                    TimeStamped.WriteLine($@"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: {errorMessage}");
                    throw new Exception(errorMessage);
                }
            }
            else
            {
                throw new Exception("Error sE75qd9u4di4inZ8fdar: Grid filename (" + grid.FileName + ") doesn't exist.");
            }
        }
    }
}
