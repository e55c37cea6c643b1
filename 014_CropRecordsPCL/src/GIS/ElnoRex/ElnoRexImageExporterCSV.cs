/*
 * Writes the table as a CSV file: headings, then one line per row, saved to ExportPath. When built
 * with a non-zero UTM zone, it treats the latitude and longitude cells of each row as UTM
 * coordinates and replaces them with converted latitude and longitude first. The two-argument
 * constructor leaves the zone at 0, so no conversion happens.
 */
using Microsoft.Extensions.Logging;
using RenraTec.CSV;

namespace CropRecordsPCL.GIS.ElnoRex;

public class ElnoRexImageExporterCSV : ElnoRexImageExporter
{
    private readonly CRCSV _csv;
    private readonly int _utmZone;
    private readonly bool _isNorthernHemisphere;

    public ElnoRexImageExporterCSV(string exportPath, ILogger logger)
        : base(exportPath, logger)
    {
        _csv = new CRCSV();
    }

    public ElnoRexImageExporterCSV(string exportPath, int utmZone, bool isNorthernHemisphere, ILogger logger)
        : base(exportPath, logger)
    {
        _csv = new CRCSV();
        _utmZone = utmZone;
        _isNorthernHemisphere = isNorthernHemisphere;
    }

    public override void Export()
    {
        // Found by column type, not by name. A missing type yields -1, but the common columns
        // always include both.
        var (latitudeColumn, longitudeColumn) = GetLatitudeLongitudeColumns(GetColumnTypes());

        var columns = GetColumnHeadings();
        _csv.AddHeadings(columns);

        var convert = new LatLngUTMConverter();
      
        var rows = GetRows();
        var rowCount = rows.Count;
        for (var count = 0; count < rowCount; count++)
        {
            var row = rows[count];
            if (_utmZone != 0)
            {
                // A failed parse leaves the value 0. Parsing uses the current culture, as does
                // writing the converted values back.
                _ = double.TryParse(row[latitudeColumn], out var latitudeDouble);
                _ = double.TryParse(row[longitudeColumn], out var longitudeDouble);

                // The longitude cell is passed first and the latitude cell second.
                var latLon = convert.convertUtmToLatLng(longitudeDouble, latitudeDouble, _utmZone,
                    _isNorthernHemisphere);

                row[latitudeColumn] = latLon.Lat.ToString();
                row[longitudeColumn] = latLon.Lon.ToString();
            }

            _csv.AddRow(row);
        }

        _csv.Save(ExportPath);
    }

    private static (int latitudeColumn, int longitudeColumn) GetLatitudeLongitudeColumns(
        List<ColumnType> columnTypes)
    {
        var latitudeColumn = -1;
        var longitudeColumn = -1;

        var columnTypesCount = columnTypes.Count;
        for (var i = 0; i < columnTypesCount; i++)
        {
            switch (columnTypes[i])
            {
                case ColumnType.Latitude:
                    latitudeColumn = i;
                    // Continue here just moves on to the next column.
                    continue;
                case ColumnType.Longitude:
                    longitudeColumn = i;
                    break;
            }
        }

        return (latitudeColumn, longitudeColumn);
    }
}
