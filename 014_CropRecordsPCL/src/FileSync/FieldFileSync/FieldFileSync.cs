/*
 * Finds a field's map files among file-sync records and wraps each one in a FieldFileSyncItem.
 * Configuration holds the root directory prefixes and, for each standard layer, the set of exact
 * paths under MobileApp\ that it accepts. Standard layers are matched on a record's full FilePath,
 * while the selected swat map's grid and the ElnoRex files are matched on FileName only. Grid
 * files then get companion files: TDExtensionHelper supplies the paths a grid needs, and
 * FindCompanionFiles keeps the records whose path, with its extension lower-cased, is in that set.
 * TryGetStandardFieldMapFiles fills every slot first and only then attaches companions.
 */
using System.Collections.Frozen;
using CropRecordsPCL.FileSync.FileSyncItem;
using CropRecordsPCL.Models.FieldMapFiles;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Models.ElnoRex;
using CropRecordsPCL.ElnoRex;
using CropRecordsPCL.TD;

namespace CropRecordsPCL.FileSync.FieldFileSync;

public static class FieldFileSync
{
    /// <summary>
    /// RootDirectories is a frozen copy, so changing the HashSet after construction has no effect.
    /// Every lookup set is fixed in the constructor.
    /// </summary>
    public class Configuration
    {
        public Configuration(HashSet<string> rootDirectories)
        {
            RootDirectories = rootDirectories.ToFrozenSet();

            // Each entry is an exact relative path, for example MapPath("Elevation", ".grd") gives
            // MobileApp\Elevation.grd. The sets use the default case-sensitive comparer, so a path
            // that differs only in case does not match.
            Valid3DGridFilePaths = [MapPath("Elevation", ".grd"), MapPath("Lidar", ".grd")];

            ValidElectroConductivityLayers =
            [
                MapPath("Electrical Conductivity", ".kmz"), MapPath("Electrical Conductivity", ".kml"),
            ];

            ValidFlowLayers = [MapPath("FlowAccumulation", ".kmz"), MapPath("FlowAccumulation", ".kml")];

            ValidElevationLayers = [MapPath("Elevation", ".kmz"), MapPath("Elevation", ".kml")];

            ValidDepressionLayers = [MapPath("Depressions", ".kmz"), MapPath("Depressions", ".kml")];

            // Topography accepts both the Topography and BRANELOR names, in either KMZ or KML form.
            ValidTopographyLayers = [MapPath("Topography", ".kmz"), MapPath("BRANELOR", ".kmz"), MapPath("Topography", ".kml"), MapPath("BRANELOR", ".kml")];
        }

        public FrozenSet<string> RootDirectories { get; }

        /// <summary>
        /// Always joins with a backslash, so a record matches only if its path uses backslash
        /// separators.
        /// </summary>
        private static string MapPath(string name, string ext)
        {
            var basePath = "MobileApp";
            var directory = basePath + @"\" + name;
            return $"{directory}{ext}";
        }
        public HashSet<string> Valid3DGridFilePaths { get; }

        public HashSet<string> ValidElectroConductivityLayers { get; }

        public HashSet<string> ValidFlowLayers { get; }

        public HashSet<string> ValidElevationLayers { get; }

        public HashSet<string> ValidDepressionLayers { get; }

        public HashSet<string> ValidTopographyLayers { get; }

        /// <summary>
        /// True when FilePath starts with any root prefix, and the loop stops at the first match.
        /// An empty root set gives false, and an empty root string matches every path. This is a
        /// plain prefix test, so the root "MobileApp" also matches "MobileAppOld\x".
        /// </summary>
        public bool IsSupportedFileStructure(IFileSyncTopicHistoryProperties target)
        {
            var result = false;
            for (var x = 0; !result && x < RootDirectories.Count; x++)
            {
                var root = RootDirectories.ElementAt(x);
                result = target.FilePath.StartsWith(root);
            }

            return result;
        }

        /// <summary>
        /// Beyond the root check, the record must be a directory, end in ".png" (a case-sensitive
        /// suffix) or be accepted by IsSupportedMapFile.
        /// </summary>
        public bool IsSupported3DFileStructure(IFileSyncTopicHistoryProperties target) =>
            IsSupportedFileStructure(target) && (target.IsDirectory || target.FilePath.EndsWith(".png") || target.IsSupportedMapFile());

        public FieldMapFilesDto TryGetStandardFieldMapFiles(IFileSyncTopicHistoryProperties? selectedSwatMap, IEnumerable<IFileSyncTopicHistoryProperties> files)
        {
            var filesList = files.ToList();

            var result = new FieldMapFilesDto();

            if (selectedSwatMap != null)
            {
                result.SwatMap = new FieldFileSyncItem(selectedSwatMap.ToDto());
            }

            // The expected grid name comes from the selected map, so "S North.kmz" gives
            // "North.grd". It is null when nothing is selected.
            var swatFileName = result.SwatMap != null ? GetSwatMapGrdFileName(result.SwatMap.Data) : null;

            // Each slot keeps the first matching record in list order and ignores later matches.
            // Because the swat grid is matched by FileName, it can sit in any folder.
            foreach (var item in filesList)
            {
                if (result.WaterFlowMap == null && ValidFlowLayers.Contains(item.FilePath))
                {
                    result.WaterFlowMap = new FieldFileSyncItem(item.ToDto());
                }

                if (result.DepressionMap == null && ValidDepressionLayers.Contains(item.FilePath))
                {
                    result.DepressionMap = new FieldFileSyncItem(item.ToDto());
                }

                if (result.ElectricalConductivityMap == null && ValidElectroConductivityLayers.Contains(item.FilePath))
                {
                    result.ElectricalConductivityMap = new FieldFileSyncItem(item.ToDto());
                }

                if (result.Elevation == null && ValidElevationLayers.Contains(item.FilePath))
                {
                    result.Elevation = new FieldFileSyncItem(item.ToDto());
                }

                if (result.TopographyMap == null && ValidTopographyLayers.Contains(item.FilePath))
                {
                    result.TopographyMap = new FieldFileSyncItem(item.ToDto());
                }
                
                // Either MobileApp\Elevation.grd or MobileApp\Lidar.grd fills ElevationGrd,
                // whichever comes first in the list.
                if (result.ElevationGrd == null && Valid3DGridFilePaths.Contains(item.FilePath))
                {
                    result.ElevationGrd = new FieldFileSyncItem(item.ToDto());
                }

                if (result.SwatMapGrid == null && swatFileName == item.FileName)
                {
                    result.SwatMapGrid = new FieldFileSyncItem(item.ToDto());
                }
            }

            // This has to run after the loop, because companions are looked up from the grid slots
            // filled there.
            TrySetCompanionFiles(result, filesList);
            
            return result;
        }

        /// <summary>
        /// Replaces any CompanionFiles already on the two grids and leaves an unset grid alone.
        /// </summary>
        public void TrySetCompanionFiles(FieldMapFilesDto target, IEnumerable<IFileSyncTopicHistoryProperties> files)
        {
            var filesList = files.ToList();

            // Find companions for Elevation grid (e.g., DCF, FREQ, GUT, PAT)
            if (target.ElevationGrd != null)
            {
                var requiredPaths = TDExtensionHelper.GetRequiredFileSetPaths(target.ElevationGrd.Data.FilePath);
                target.ElevationGrd.CompanionFiles = FindCompanionFiles(requiredPaths, filesList);
            }

            // Find companions for SwatMapGrid (e.g., DCF, FREQ, GUT, PAT)
            if (target.SwatMapGrid != null)
            {
                var requiredPaths = TDExtensionHelper.GetRequiredFileSetPaths(target.SwatMapGrid.Data.FilePath);
                target.SwatMapGrid.CompanionFiles = FindCompanionFiles(requiredPaths, filesList);
            }
        }

        /// <summary>
        /// Returns matching records in input order, and an empty list when none match.
        /// </summary>
        private List<FieldFileSyncItem> FindCompanionFiles(HashSet<string> companionPaths, IEnumerable<IFileSyncTopicHistoryProperties> files)
        {
            var companions = new List<FieldFileSyncItem>();

            foreach (var file in files)
            {
                // Rebuild the path with a lower-case extension to compare with required paths
                var fileExt = Path.GetExtension(file.FilePath).ToLowerInvariant();
                var dirPath = Path.GetDirectoryName(file.FilePath) ?? "";
                var dirSeperator = dirPath.Length == 0 ? "" : @"\";
                var fileNameNoExt = Path.GetFileNameWithoutExtension(file.FilePath);
                // Only the extension is lower-cased, while the directory and base name keep their
                // case, so MobileApp\Elevation.DCF becomes MobileApp\Elevation.dcf.
                var pathWithoutExt = dirPath + dirSeperator + fileNameNoExt + fileExt;

                // Check if this file is one of our required companions
                if (companionPaths.Contains(pathWithoutExt))
                {
                    companions.Add(new FieldFileSyncItem(file.ToDto()));
                }
            }

            return companions;
        }
        
        /// <summary>
        /// Matches by file name, ignoring case. If several files match, a later one replaces the
        /// KMZ and grid. Only the GDW and colour table files are collected as companions.
        /// </summary>
        public FieldSingleMapFilesDto TryGetElnoRexMapFiles(IElnoRexMap target, string detectionType, IEnumerable<IFileSyncTopicHistoryProperties> files)
        {
            var result = new FieldSingleMapFilesDto()
            {
                Label = target.GetLabel(detectionType),
                BaseMap = SwatConstants.VariableRatePrescriptions.BaseMaps.Values.ElnoRex
            }; 

            // These expected names are compared with FileName rather than FilePath, so the folder
            // a file sits in does not matter.
            var paths = target.GetFileSyncPaths(detectionType);

            var companions = new List<FieldFileSyncItem>();
            
            foreach (var file in files)
            {
                if (string.Equals(file.FileName, paths.KmzPath, StringComparison.OrdinalIgnoreCase))
                {
                    result.KeyholeMarkupLayer = new FieldFileSyncItem(file.ToDto());
                }

                if (string.Equals(file.FileName, paths.GrdPath, StringComparison.OrdinalIgnoreCase))
                {
                    result.Grd = new FieldFileSyncItem(file.ToDto());
                }

                if (string.Equals(file.FileName, paths.GdwPath, StringComparison.OrdinalIgnoreCase))
                {
                    companions.Add(new FieldFileSyncItem(file.ToDto()));
                }

                if (string.Equals(file.FileName, paths.ColorFilePath, StringComparison.OrdinalIgnoreCase))
                {
                    companions.Add(new FieldFileSyncItem(file.ToDto()));
                }
            }

            // Companions are kept only on a grid. If no grid file was found they are dropped, but
            // Label and BaseMap are still returned.
            if (result.Grd != null)
            {
                result.Grd.CompanionFiles = companions;
            }
            
            return result;
        }

        /// <summary>
        /// "S North 40.kmz" loses the "S " prefix (matched without regard to case) and its .kmz
        /// extension, giving "North 40.grd". Other extensions stay, so "Map.kml" gives
        /// "Map.kml.grd". A null or empty name returns an empty string.
        /// </summary>
        public string GetSwatMapGrdFileName(IFileSyncTopicHistoryProperties swatMapKml)
        {
            var fileName = swatMapKml.FileName;

            if (string.IsNullOrEmpty(fileName))
            {
                return string.Empty;
            }

            var result = fileName;

            // Remove "S " prefix if present
            if (result.StartsWith("S ", StringComparison.OrdinalIgnoreCase))
            {
                result = result[2..];
            }

            // Remove .kmz, .bmp or .grd extension if present, then add .grd
            var ext = Path.GetExtension(result).ToLowerInvariant();
            if (ext is ".kmz" or ".bmp" or ".grd")
            {
                result = Path.GetFileNameWithoutExtension(result);
            }

            return result + ".grd";
        }

        /// <summary>
        /// Both the 3D files and the companion pool are limited to the root prefixes. Each 3D file
        /// gets its own companion list, so one companion record can be attached to several files.
        /// </summary>
        public IEnumerable<FieldFileSyncItem> GetSupportedMapFiles(IEnumerable<IFileSyncTopicHistoryProperties> files)
        {
            var filesList = files.ToList();

            var result = filesList.Where(x => IsSupportedFileStructure(x) && x.Is3DFile())
                .Select(x => new FieldFileSyncItem(x.ToDto())).ToList();

            var companions = filesList.Where(x => IsSupportedFileStructure(x) && x.Is3DCompanionFile()).ToList();

            foreach (var item in result)
            {
                var requiredPaths = TDExtensionHelper.GetRequiredFileSetPaths(item.Data.FilePath);
                item.CompanionFiles = FindCompanionFiles(requiredPaths, companions);
            }

            return result;
        }
    }
}
