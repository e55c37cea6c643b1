/*
 * Checks that a CNH task-data prescription exported while the current culture uses a comma as
 * decimal separator reads back at the right place. The test switches CurrentCulture to de-DE,
 * exports one field's UTM grid with ExportSingleFieldPrescription, and reads the package back with
 * TaskDataReader. The finally block restores the saved culture and deletes the temporary folder
 * even when an assertion fails.
 */
using ElreRa.Services;
using System.Globalization;

namespace JalmeDor.Tests.Core;

public class CnhTaskDataExportTests
{
    [Fact]
    public void APrescriptionExportedOnACommaDecimalDevice_ReadsBackAtItsPlace()
    {
        var culture = CultureInfo.CurrentCulture;
        string folder = Directory.CreateTempSubdirectory("taskdata").FullName;
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            // Two rows of three 10 m cells at 5,500,000 m north on zone 14's central meridian (99° W).
            var field = new CNH_Field
            {
                FieldName = "Willow Creek", MinimumNorthCoordinate = 5500000, MinimumEastCoordinate = 500000,
                CellsNorthCount = 2, CellsEastCount = 3, CellSizeNorth = 10, CellSizeEast = 10, UTMZone = 14, IsNorthernHemisphere = true,
                Products = { new CNH_Product { ProductName = "Urea", ProductValues = new float[,] { { 100, 120, 0 }, { 90, 0, 110 } } } },
            };
            var args = new CNH_Args
            {
                CropType = "Canola", CustomerName = "Prairie Rose Farms", ProductGroup = "Fertilizer", Worker = "Sam",
                Farms = { new CNH_Farm { FarmName = "Prairie Rose Farms", Fields = { field } } },
            };

            Assert.True(CNH_TaskData_Exporter.ExportSingleFieldPrescription(args, folder));

            // The package must hold exactly one parsed grid file, the one written for the single
            // field.
            var grid = Assert.Single(new TaskDataReader().ReadTaskDataPackage(folder).ParsedGridFiles!.Values);
            // Header values are checked as degrees, not metres: latitude between 49.4 and 49.5,
            // longitude -99 (easting 500000 lies on zone 14's central meridian), and a 10 m cell
            // size between 0.00005 and 0.001 degrees.
            Assert.InRange(grid.Header.MinimumNorthCoordinate, 49.4, 49.5);
            Assert.Equal(-99, grid.Header.MinimumEastCoordinate, 6);
            Assert.InRange(grid.Header.CellSizeNorth, 0.00005, 0.001);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
            Directory.Delete(folder, true);
        }
    }
}
