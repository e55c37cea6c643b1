/*
 * Writes the table as a point shapefile. Each column is first declared as a text, double or date
 * field according to its type, then every row from GetRows is added, and the file is saved to
 * ExportPath. Columns must be declared before rows, which Export does in that order.
 */
using System.ComponentModel;
using Microsoft.Extensions.Logging;

namespace CropRecordsPCL.GIS.ElnoRex;

public class ElnoRexImageExporterSHP : ElnoRexImageExporter
{
    private readonly ShapeFileBuilderPoints shapeFileBuilder;

    public ElnoRexImageExporterSHP(string exportPath, ILogger logger) : base(exportPath, logger)
    {
        shapeFileBuilder = new ShapeFileBuilderPoints();
    }

    public override void Export()
    {
        AddShapeColumns();
        AddShapeRows();
        shapeFileBuilder.SaveToFile(ExportPath);
    }

    private void AddShapeRows()
    {
        var rows = GetRows();
        var rowCount = rows.Count;
        for (var count = 0; count < rowCount; count++)
        {
            var row = rows[count];
            shapeFileBuilder.AddColumnValues(row);
        }
    }

    /// <summary>
    /// Field indexes follow the heading order, which is the same order GetRows uses for its values.
    /// </summary>
    private void AddShapeColumns()
    {
        var columns = GetColumnHeadings();
        var columnTypes = GetColumnTypes();
        var columnCount = columns.Count;
        for (var i = 0; i < columnCount; i++)
        {
            var columnType = columnTypes[i];
            switch (columnType)
            {
                case ColumnType.String:
                    shapeFileBuilder.AddTextColumn(i, columns[i]);
                    break;

                case ColumnType.Numeric:
                case ColumnType.Latitude:
                case ColumnType.Longitude:
                case ColumnType.Crop:
                case ColumnType.Weed:
                case ColumnType.Vegetation:
                case ColumnType.Summary:
                case ColumnType.PlantsPerAcre:
                case ColumnType.PlantSpace:
                case ColumnType.PlantCount:
                case ColumnType.PlantInRow:
                    shapeFileBuilder.AddDoubleColumn(i, columns[i]);
                    break;

                // These two columns get fixed short field names instead of their headings, keeping
                // within the 10-character limit on shapefile (DBF) field names.
                case ColumnType.PlantsPerSqft:
                    shapeFileBuilder.AddDoubleColumn(i, "PlantsPerF");
                    break;

                case ColumnType.PlantsPerFoot:
                    shapeFileBuilder.AddDoubleColumn(i, "PlantsPerL");
                    break;

                case ColumnType.Date:
                    shapeFileBuilder.AddDateColumn(i, columns[i]);
                    break;

                // Reached only by a ColumnType value that is not mapped above.
                default:
                    throw new InvalidEnumArgumentException(nameof(columnType), (int)columnType,
                        typeof(ColumnType));
            }
        }
    }
}
