/*
 * Writes variable-rate prescriptions out as shapefiles. First, each prescription's SWAT map grid
 * is turned into a grid of zone numbers. The target folders are the machine controller's export
 * directories placed under rxFilesDirectory. The grid and product rates then go to
 * GridToShapefilePolygonConverter. A single prescription is written as box polygons or contour
 * polygons, as the settings say; a group is merged into one contour shapefile written into each
 * distinct folder of its members. Both methods run on Task.Run and map each prescription's id to
 * its first export directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Helper.VariableRate;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.MachineControllerType;
using CropRecordsPCL.Models.VariableRate.Prescriptions;
using RenraTec.Prescriptions;
using static CropRecordsPCL.SwatConstants.MachineControllers.ShapefileFormats;

namespace CropRecordsPCL.Prescriptions
{
    /// <summary>
    /// Writes prescription shapefiles from a prescription's SWAT zone map and product zone rates,
    /// into the Rx folder under each export directory the machine controller's templates name.
    /// Returns, per prescription, the directory its files went to.
    /// </summary>
    public static class VariableRatePrescriptionGenerator
    {
        /// <summary>
        /// Folders for a single prescription are asked for with isGrouped false. If the controller
        /// names none, First() throws and the returned task faults.
        /// </summary>
        public static Task<Dictionary<Guid, string>> GenerateSinglePrescription(Prescription_Dto prescription, PrescriptionExportSettingsDto exportSettings, string rxFilesDirectory)
        {
            return Task.Run(() =>
            {
                var directories = ExportDirectories(exportSettings, prescription.PrescriptionFileName, prescription.Farm, prescription.Field, prescription.CropYear, rxFilesDirectory, false);
                var paths = ShapefilePaths(directories, prescription.PrescriptionFileName);
                Grid zoneGrid = CreateZoneGrid(prescription.PrescriptionFieldSwatMapGrid);
                var products = prescription.PrescriptionData.Products;

                // Only the BoxPolygons format takes this path, and it passes no mods. Any other
                // format gets contour polygons along with the prescription's mods.
                if (exportSettings.ShapefileFormat == ShapefileFormat.BoxPolygons)
                {
                    GridToShapefilePolygonConverter.ConvertGridToPolygonBoxShapefile(zoneGrid, paths, prescription.FarmUtmZone, prescription.FarmIsNorthernHemisphere, exportSettings.MaxPolygons, products, Array.Empty<VariableRatePrescriptionMod_ViewModel>());
                }
                else
                {
                    GridToShapefilePolygonConverter.ConvertGridsToContourPolygonShapefile(zoneGrid, paths, prescription.FarmUtmZone, prescription.FarmIsNorthernHemisphere, exportSettings.MaxPolygons, products, prescription.PrescriptionData.Mods);
                }

                return new Dictionary<Guid, string> { { prescription.VariableRatePrescriptionID, directories.First() } };
            });
        }

        /// <summary>
        /// One merged shapefile for the whole group, written beside each of its fields' export
        /// directories.
        /// </summary>
        public static Task<Dictionary<Guid, string>> GenerateGroupPrescription(PrescriptionGroup_Dto prescriptionGroup, PrescriptionExportSettingsDto exportSettings, string rxFilesDirectory, int utmZone, string utmHemisphere)
        {
            return Task.Run(() =>
            {
                var result = new Dictionary<Guid, string>();
                var directories = new List<string>();
                foreach (var prescription in prescriptionGroup.Prescriptions)
                {
                    // Every member uses the group's file name with isGrouped true. The member's
                    // first folder goes into the result, and all of its folders go into the shared
                    // list.
                    var prescriptionDirectories = ExportDirectories(exportSettings, prescriptionGroup.FileName, prescription.Farm, prescription.Field, prescription.CropYear, rxFilesDirectory, true);
                    result[prescription.VariableRatePrescriptionID] = prescriptionDirectories.First();
                    directories.AddRange(prescriptionDirectories);
                }

                var gridPrescriptions = prescriptionGroup.Prescriptions
                    .Select(x => (CreateZoneGrid(x.PrescriptionFieldSwatMapGrid), x.PrescriptionData))
                    .ToList();
                // Distinct writes the merged file once per folder when members share one. The
                // hemisphere is southern only for "S" in either case; null or any other text
                // counts as northern.
                GridToShapefilePolygonConverter.ConvertGridsToContourPolygonShapefileFromGridPoints(gridPrescriptions, ShapefilePaths(directories.Distinct().ToList(), prescriptionGroup.FileName),
                    utmZone, !string.Equals(utmHemisphere, "S", StringComparison.OrdinalIgnoreCase), exportSettings.MaxPolygons);

                return result;
            });
        }

        /// <summary>
        /// A copy of the SWAT map whose cells hold their zone number (1 = first zone); null cells
        /// stay null.
        /// </summary>
        public static Grid CreateZoneGrid(Grid swatMapGrid)
        {
            Grid zoneGrid = GridCloner.Clone(swatMapGrid);
            foreach (GridPoint point in zoneGrid.Points)
            {
                // Cells equal to the grid's float or double null value are skipped, so they stay
                // null in the zone grid.
                if (point.Value != zoneGrid.NullValueFloat && point.Value != zoneGrid.NullValueDouble)
                {
                    // The zone number comes from the lookup on swatMapGrid, not on zoneGrid.
                    point.Value = swatMapGrid.GetZoneOfThisValueWithinTheGridAsIfItWereAZoneMap(point.Value);
                }
            }
            // The values now run over zone numbers, so the low and high bounds are recomputed to
            // match them.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(zoneGrid);
            return zoneGrid;
        }

        private static List<string> ExportDirectories(PrescriptionExportSettingsDto exportSettings, string fileName, IFarmProperties farm, IFieldProperties field, int cropYear, string rxFilesDirectory, bool isGrouped)
        {
            // A null file name is passed as empty. Each controller folder is joined onto
            // rxFilesDirectory and repeats are dropped, keeping the controller's order; that order
            // decides which folder counts as the first one.
            return exportSettings.Controller
                .GetExportDirectories(fileName ?? string.Empty, farm, new[] { field }, cropYear.ToString(), isGrouped)
                .Select(directory => Path.Combine(rxFilesDirectory, directory))
                .Distinct()
                .ToList();
        }

        private static List<MachineControllerExportPath> ShapefilePaths(List<string> directories, string fileName)
        {
            // The shapefile is named from the file name without its extension, or "Prescription"
            // when the name is null. For example, "North 40.csv" becomes "North 40.shp" in every
            // folder.
            string shapefileName = Path.GetFileNameWithoutExtension(fileName ?? "Prescription") + ".shp";
            return directories.Select(directory => new MachineControllerExportPath { FilePath = Path.Combine(directory, shapefileName) }).ToList();
        }
    }
}
