/*
 * Checks that two CSV files converted in turn through one CRGIS and CR_CSV_ToShapeFile pair keep
 * nothing of the first in the second. The second DBF, beside b.shp, must hold only Latitude,
 * Longitude and EC_Deep and its single row.
 */
using CropRecordsClientDB.Files;
using CropRecordsPCL.Models;
using CropRecordsPCL.GIS;
using NetTopologySuite.IO.Esri.Dbf;

namespace JalmeDor.Tests.GIS;

public class SensorCsvToShapefileTests : IDisposable
{
    private readonly string folder = Directory.CreateTempSubdirectory("csv-shp").FullName;

    public void Dispose() => Directory.Delete(folder, true);

    [Fact]
    public void TwoSensorFilesConvertedInTurn_TheSecondDbfHoldsOnlyItsOwnColumnsAndRows()
    {
        // One converter serves the program (a singleton), so the two downloads go through the same one.
        var crio = new CRIO();
        var crgis = new CRGIS(crio, new CR_CSV_ToShapeFile(crio));
        // The two files differ in their value column and row count. Any leftover of a.csv would
        // therefore show in b.dbf as an EC_Shallow field or as extra rows.
        File.WriteAllText(Path.Combine(folder, "a.csv"), "Latitude,Longitude,EC_Shallow\n49.0,-97.0,12.5\n49.001,-97.0,13.5\n");
        File.WriteAllText(Path.Combine(folder, "b.csv"), "Latitude,Longitude,EC_Deep\n49.1,-97.1,20\n");

        Assert.True(crgis.CSV_To_ShapeFile(new FilePathApp(Path.Combine(folder, "a.csv")), new FilePathApp(Path.Combine(folder, "a.shp")), 0));
        Assert.True(crgis.CSV_To_ShapeFile(new FilePathApp(Path.Combine(folder, "b.csv")), new FilePathApp(Path.Combine(folder, "b.shp")), 0));

        // Read as other GIS programs read it.
        using var dbf = new DbfReader(Path.Combine(folder, "b.dbf"));
        Assert.Equal(["Latitude", "Longitude", "EC_Deep"], dbf.Fields.Select(f => f.Name));
        Assert.Equal(20.0, Convert.ToDouble(Assert.Single(dbf)["EC_Deep"]));
    }
}
