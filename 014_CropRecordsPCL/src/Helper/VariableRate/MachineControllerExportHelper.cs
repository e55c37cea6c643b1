using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using NetTopologySuite.Features;
using NetTopologySuite.IO.Esri;
using ExportPathTemplateItems = CropRecordsPCL.SwatConstants.MachineControllers.ExportPathTemplateItems;

namespace CropRecordsPCL.Helper.VariableRate
{
    public static class MachineControllerExportHelper
    {
        /// <summary>
        /// Writes the features as a shapefile at each export path. With append, the features
        /// already in a shapefile there are kept ahead of the new ones; with zipShapefileBundle,
        /// the shapefile's files are also packed into a zip of the same name beside it.
        /// </summary>
        public static void ExportShapefile(List<MachineControllerExportPath> exportPaths, FeatureCollection featureCollection, bool zipShapefileBundle = false, bool append = false)
        {
            foreach (var exportPath in exportPaths)
            {
                var shpPath = exportPath.FilePath;
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(shpPath))!);

                var features = featureCollection.ToList();
                if (append && File.Exists(shpPath))
                {
                    features.InsertRange(0, Shapefile.ReadAllFeatures(shpPath));
                }

                Shapefile.WriteAllFeatures(features, shpPath);

                if (zipShapefileBundle)
                {
                    var zipPath = Path.ChangeExtension(shpPath, ".zip");
                    File.Delete(zipPath);
                    using var zip = ZipFile.Open(zipPath, ZipArchiveMode.Create);
                    var baseName = Path.GetFileNameWithoutExtension(shpPath);
                    foreach (var file in Directory.GetFiles(Path.GetDirectoryName(Path.GetFullPath(shpPath))!, baseName + ".*"))
                    {
                        if (file != zipPath)
                        {
                            zip.CreateEntryFromFile(file, Path.GetFileName(file));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills an export path template's tokens: the controller, the field and farm names (full
        /// and short), the file name without extension, the crop year and, for grouped exports,
        /// "Merged".
        /// </summary>
        public static string ParseFilePath(string pathTemplate, string machineControllerName, string filename, Models.IFarmProperties farm, Models.IFieldProperties field, string cropYear, bool isGrouped)
        {
            return pathTemplate
                .Replace(ExportPathTemplateItems.Controller, machineControllerName)
                .Replace(ExportPathTemplateItems.FieldShort, field?.ShortFieldName)
                .Replace(ExportPathTemplateItems.Field, field?.FieldName)
                .Replace(ExportPathTemplateItems.FarmShort, farm?.ShortFarmName)
                .Replace(ExportPathTemplateItems.Farm, farm?.FarmName)
                .Replace(ExportPathTemplateItems.File, Path.GetFileNameWithoutExtension(filename))
                .Replace(ExportPathTemplateItems.Year, cropYear)
                .Replace(ExportPathTemplateItems.Merged, isGrouped ? "Merged" : string.Empty);
        }

        /// <summary>
        /// The part of an export file name used to name files made from it: the name without its
        /// extension, made acceptable to every operating system.
        /// </summary>
        public static string FormatFilenamePart(string filename)
        {
            return FileNameCompatibility.MakeThisFileNameAcceptableToAllOperatingSystems(Path.GetFileNameWithoutExtension(filename));
        }

        /// <summary>
        /// Whether a controller takes contour polygons by its type name alone. Which shapefile
        /// format a controller takes is held in its type's settings (GetShapefileFormat), not in
        /// its name, so by name every controller takes the default box polygons.
        /// </summary>
        public static bool ControllerUsesContourPolygon(string machineControllerType)
        {
            return false;
        }
    }
}
