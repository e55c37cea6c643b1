/*
 * Static file-system helpers for variable-rate work inside a field's file-sync folder, which holds
 * MobileApp, ZoneMaps and RxMods subfolders. They find paired georeferenced SWAT bitmaps (a .bmp
 * with a same-named .bpw) and match them to an Rx image by pixel content. They also locate the
 * .grd zone map for a MobileApp file, hash the selected SWAT map, and build map error messages.
 * CompareMapWithLegacyFallback builds on the bitmap overload of ValidateMapFilesExist, retrying
 * once with a legacy bitmap from a caller-supplied generator.
 */
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.FileSync;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models
{
    public static class VariableRateFileHelper
    {

        public static bool HasAccess(IFileSyncTopic topic)
        {
            // Access is exactly the topic's FolderPathOwner flag.
            return topic.FolderPathOwner;
        }

        /// <summary>
        /// Returns a flat list in which each .bmp is followed by its .bpw partner; unpaired files
        /// are dropped, and an empty directory argument gives an empty list.
        /// </summary>
        public static List<string> GetGeoreferencedSwatBitmaps(string fieldRootDir)
        {
            var files = new List<string>();
            var extensions = new string[] { "*.bmp", "*.bpw" };
            if (!string.IsNullOrEmpty(fieldRootDir))
            {
                // Directory.GetFiles throws if the directory does not exist; only the root folder
                // is searched, not subfolders.
                var fullList = extensions.SelectMany(ext => Directory.GetFiles(fieldRootDir, ext)).ToList();
                // The name filter lowercases the base name and keeps it if it contains any
                // SwatMapFileNames entry.
                var bmpFiles = fullList.Where(f => Path.GetExtension(f).ToLower() == ".bmp" && SWAT.SwatMapFileNames.Any(name => Path.GetFileNameWithoutExtension(f).ToLower().Contains(name))).ToList();
                var bpwFiles = fullList.Where(f => Path.GetExtension(f).ToLower() == ".bpw" && SWAT.SwatMapFileNames.Any(name => Path.GetFileNameWithoutExtension(f).ToLower().Contains(name))).ToList();
                foreach (var bmpFile in bmpFiles)
                {
                    // Pairing compares base names case-sensitively, so Field1.bmp pairs with
                    // Field1.bpw but not field1.bpw.
                    var bpwMatch = bpwFiles.FirstOrDefault(bpw =>
                        Path.GetFileNameWithoutExtension(bpw) == Path.GetFileNameWithoutExtension(bmpFile));
                    if (bpwMatch != null)
                    {
                        files.Add(bmpFile);
                        files.Add(bpwMatch);
                    }
                }
            }
            return files;
        }

        public static List<string> FindGeoreferencedBitmapToMatchRxImage(string fieldRootDir, string rxMapImagePath)
        {
            var alternateBitmaps = new List<string>();
            // Case-sensitive extension test; a ".BMP" path returns an empty list.
            if (Path.GetExtension(rxMapImagePath) != ".bmp")
            {
                return alternateBitmaps;
            }

            // The .bpw companions are filtered out so only images are compared pixel by pixel
            // against the Rx image.
            var rxModsFilesMatching = GetGeoreferencedSwatBitmaps(fieldRootDir)
                .Where(f => f.EndsWith(".bmp"))
                .Where(path => Bitmap_Helper.SKBitmapContentsAreEqual(rxMapImagePath, path))
                .ToList();

            alternateBitmaps.AddRange(rxModsFilesMatching);
            return alternateBitmaps;
        }

        public static bool GeneratedBitmapMatchesRxImage(string swatmapBitmap, string rxMapImagePath)
        {
            // Empty or missing paths return false before any bitmap is loaded.
            if (string.IsNullOrEmpty(swatmapBitmap) || string.IsNullOrEmpty(rxMapImagePath))
            {
                return false;
            }

            if (!File.Exists(swatmapBitmap) || !File.Exists(rxMapImagePath))
            {
                return false;
            }

            return Bitmap_Helper.SKBitmapContentsAreEqual(swatmapBitmap, rxMapImagePath);
        }

        public static bool GeneratedBitmapMatchesRxImage(SKBitmap swatmapBitmap, string rxMapImagePath)
        {
            if (swatmapBitmap == null || string.IsNullOrEmpty(rxMapImagePath))
            {
                return false;
            }

            return Bitmap_Helper.SKBitmapContentsAreEqual(swatmapBitmap, rxMapImagePath);
        }

        public static string FindMatchingGrdFile(string fileSyncFolderPath, string searchFile)
        {
            // The search file must exist in MobileApp before its zone map is looked up. For
            // example, a.bmp found in MobileApp maps to ZoneMaps/a.grd.
            var grdDir = Path.Combine(fileSyncFolderPath, "ZoneMaps");
            var mobileAppDir = Path.Combine(fileSyncFolderPath, "MobileApp");
            if (!Path.Exists(Path.Combine(mobileAppDir, searchFile)))
            {
                return string.Empty;
            }

            var vrMap = Path.Combine(grdDir, searchFile.Replace(Path.GetExtension(searchFile), ".grd"));
            if (File.Exists(vrMap))
            {
                return vrMap;
            }

            return string.Empty;
        }

        public static string GetRxModsDirectory(string fileSyncFolderPath)
        {
            return Path.Combine(fileSyncFolderPath, "RxMods");
        }

        /// <summary>
        /// Runs every check instead of stopping at the first failure, so one message can list both
        /// a missing grid and a missing bitmap.
        /// </summary>
        public static (bool hasMapErrors, StringBuilder errorMessage) ValidateMapFilesExist(string fileSyncFolderPath, string vrDefaultFilePath)
        {
            var error = false;
            var errorMessage = new StringBuilder();
            if (string.IsNullOrEmpty(vrDefaultFilePath))
            {
                error = true;
                errorMessage.AppendLine("VR Defaults Not Configured.");
            }
            else
            {
                var vrMap = FindMatchingGrdFile(fileSyncFolderPath, vrDefaultFilePath);
                if (string.IsNullOrEmpty(vrMap) || !File.Exists(vrMap))
                {
                    error = true;
                    errorMessage.AppendLine("Could not find matching SWAT MAP grid file.");
                }

                // Bitmaps are searched in the sync folder root, and only a .bmp default path can
                // match.
                var bitmaps = FindGeoreferencedBitmapToMatchRxImage(fileSyncFolderPath, vrDefaultFilePath);
                if (bitmaps.Count == 0)
                {
                    error = true;
                    errorMessage.AppendLine("Missing alternate bitmap for SWAT Map. Please check map format");
                }
            }
            return (error, errorMessage);
        }

        public static bool IsFieldFileSynced(string fileSyncTopicFolderPath)
        {
            if (string.IsNullOrEmpty(fileSyncTopicFolderPath))
            {
                return false;
            }

            var mobileAppDir = Path.Combine(fileSyncTopicFolderPath, "MobileApp");
            // A field counts as synced once its MobileApp subfolder exists.
            return Path.Exists(mobileAppDir);
        }

        public static string GetSelectedSwatMapSHA(string fileSyncFolderPath, string selectedSwatMapFileName)
        {
            if (string.IsNullOrEmpty(fileSyncFolderPath) || string.IsNullOrEmpty(selectedSwatMapFileName))
            {
                return string.Empty;
            }

            // Hashes the selected map inside MobileApp; empty inputs yield an empty string instead
            // of a checksum.
            return Sha1_Helper.SHA1CHecksumForFileName(Path.Combine(fileSyncFolderPath, "MobileApp", selectedSwatMapFileName));
        }

        /// <summary>
        /// Validates the VR swatmap (already generated as an SKBitmap) against the Rx source map bmp on disk.
        /// </summary>
        public static (bool hasMapErrors, StringBuilder errorMessage) ValidateMapFilesExist(SKBitmap? swatmapBitmap, string rxMapImagePath)
        {
            var error = false;
            var errorMessage = new StringBuilder();
            if (swatmapBitmap == null)
            {
                error = true;
                errorMessage.AppendLine("Default Swat Map is missing");
            }
            else if (string.IsNullOrEmpty(rxMapImagePath) || !File.Exists(rxMapImagePath) || !Bitmap_Helper.SKBitmapContentsAreEqual(swatmapBitmap, rxMapImagePath))
            {
                error = true;
                errorMessage.AppendLine("Rx Source Map does not match current selected SWAT MAP. Please update Rx, and VR Defaults if needed.");
            }
            return (error, errorMessage);
        }

        /// <summary>
        /// Returns true when the primary bitmap matches. A null primary returns false without
        /// calling the generator. Otherwise the legacy bitmap decides, and it counts only when the
        /// generator flags it valid.
        /// </summary>
        public static async Task<bool> CompareMapWithLegacyFallback(
            SKBitmap? primaryBitmap,
            string rxMapImagePath,
            Func<Task<(bool isValid, SKBitmap bitmap)>> generateLegacyBitmap)
        {
            var (hasMapErrors, _) = ValidateMapFilesExist(primaryBitmap, rxMapImagePath);
            if (!hasMapErrors)
            {
                return true;
            }

            if (primaryBitmap == null)
            {
                return false;
            }

            var (isValidLegacy, legacyBitmap) = await generateLegacyBitmap();
            // The legacy bitmap is disposed after comparison; the primary bitmap stays owned by
            // the caller.
            using (legacyBitmap)
            {
                var (hasLegacyMapErrors, _) = ValidateMapFilesExist(isValidLegacy ? legacyBitmap : null, rxMapImagePath);
                return !hasLegacyMapErrors;
            }
        }

    }
}
