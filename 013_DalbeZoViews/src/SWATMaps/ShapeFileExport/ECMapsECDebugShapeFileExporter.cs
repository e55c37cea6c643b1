/*
 * Writes a list of sync point records to disk as a point shapefile set: a .shp/.shx geometry pair,
 * a .dbf attribute table and a .PELDANEX_VAF file. ExportDebugData first normalises the output
 * name, then builds a 32-column dBase schema, then walks the points once. For each point it pairs
 * one shape record with one dBase row whose cells follow the schema order. Finally it serialises
 * both structures, writes them through the injected ICRIO file layer, and asks the injected
 * PELDANEX_VAF_Manager to save its file beside them.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync.LorbeBex;
using CropRecordsPCL.Sync.LorbeBex.GetLorbebexPoints;

namespace DalbeZo.Views.SWATMaps.ShapeFileExport;

[CropRecordsPCL.SRDISingleton]
public class ECMapsECDebugShapeFileExporter
{
    /// <summary>
    /// Used once per export, only to save the .PELDANEX_VAF file after the shapefile parts are
    /// written.
    /// </summary>
    private readonly PELDANEX_VAF_Manager GKTVAFManager;
    /// <summary>
    /// File layer for the .shp, .shx and .dbf writes; every path it receives is derived from the
    /// caller's save name.
    /// </summary>
    private readonly ICRIO CRIO;

    /// <summary>
    /// Only stores the injected services; nothing is read or created until ExportDebugData runs.
    /// </summary>
    public ECMapsECDebugShapeFileExporter(PELDANEX_VAF_Manager peldanexVAFManager, ICRIO crIO)
    {
        GKTVAFManager = peldanexVAFManager;
        CRIO = crIO;
    }

    /// <summary>
    /// Writes the .shp, .shx, .dbf and .PELDANEX_VAF files side by side, all named from saveFileName. An
    /// empty lorbebexPoints list throws at the Max call below before any file is written.
    /// </summary>
    public void ExportDebugData(string saveFileName, List<GetLorbebexPoints_DTO> lorbebexPoints)
    {
        // Turns an archive-style name into a shapefile name. For example, "data.gz" becomes
        // "data.shp", and "data.zip" becomes "data" and then "data.shp". Contains is ordinal and
        // case-sensitive, so ".GZ" or ".ZIP" is left untouched.
        if (saveFileName.Contains(".gz") || saveFileName.Contains(".zip"))
        {
            saveFileName = saveFileName.Replace(".gz", ".shp");
            saveFileName = saveFileName.Replace(".zip", "");
            if (!saveFileName.EndsWith(".shp", StringComparison.OrdinalIgnoreCase))
                saveFileName += ".shp";
        }

        // The three sibling paths swap the .shp part case-insensitively, so "Run.SHP" yields
        // "Run.shx", "Run.dbf" and "Run.PELDANEX_VAF" in the same folder.
        FilePathApp shapeFileSavePath = new FilePathApp(saveFileName);
        FilePathApp shapeFileSavePath_shx_New = shapeFileSavePath.Replace(".shp", ".shx", StringComparison.OrdinalIgnoreCase);
        FilePathApp dBaseFileSavePath_dbf_New = shapeFileSavePath.Replace(".shp", ".dbf", StringComparison.OrdinalIgnoreCase);
        FilePathApp PELDANEX_VAFFileSavePath = shapeFileSavePath.Replace(".shp", ".PELDANEX_VAF", StringComparison.OrdinalIgnoreCase);

        //Set up the length for the Notes column.
        int maxNote = lorbebexPoints.Max(x => x.Note?.Length ?? 0);

        // The geometry and the attribute table are built side by side; the i-th shape record pairs
        // with the i-th dBase row.
        ShapeFile shapeFile = new ShapeFile();

        CR_DBF dBase_DBF = new CR_DBF();

        // Point type means each record carries one X/Y pair and no parts.
        shapeFile.ShapeType = ShapeType.Point;

        // Columns are numbered from 1 in the order they are added, with the counter moved on after
        // each one. This gives Farm Name 1 through TSMIP11 31, and Notes 32 with no increment
        // after it.
        int iColumnNumber = 1;

        // Character columns hold text padded to FieldLength. The row loop substitutes "" for null
        // or empty values, so no cell is null.
        CR_DBF_Column Col_FarmName = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Character,
            FieldLength = 20,
            DecimalCount = 0,
            ColumnNumber = iColumnNumber,
            FieldName = "Farm Name",
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_FarmName);

        CR_DBF_Column Col_FieldName = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Character,
            FieldLength = 20,
            DecimalCount = 0,
            ColumnNumber = iColumnNumber,
            FieldName = "Field Name",
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_FieldName);


        // Wider than the other text columns to hold the "date time" text built in the row loop.
        CR_DBF_Column Col_LocalDate = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Character,
            FieldLength = 37,
            DecimalCount = 0,
            ColumnNumber = iColumnNumber,
            FieldName = "Local Time",
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_LocalDate);


        // Numeric columns use a width of 20 with 8 decimals. The matching cells are filled from
        // the point's raw strings, not from parsed numbers.
        CR_DBF_Column Col_SupplyVolts = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Number,
            FieldLength = 20,
            DecimalCount = 8,
            ColumnNumber = iColumnNumber,
            FieldName = "SupplyVolts",
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_SupplyVolts);


        CR_DBF_Column Col_CPUTemp = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Number,
            FieldLength = 20,
            DecimalCount = 8,
            ColumnNumber = iColumnNumber,
            FieldName = "CPU Temp",
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_CPUTemp);


        // Declared as text, so sensor identifiers are kept exactly as received.
        CR_DBF_Column Col_Sensor = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Character,
            FieldLength = 20,
            DecimalCount = 8,
            ColumnNumber = iColumnNumber,
            FieldName = "SensorUnit",
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_Sensor);


        CR_DBF_Column Col_GpsValid = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Character,
            FieldLength = 20,
            DecimalCount = 8,
            ColumnNumber = iColumnNumber,
            FieldName = "GPS Valid",
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_GpsValid);

        CR_DBF_Column Col_Speed = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Number,
            FieldLength = 20,
            DecimalCount = 8,
            ColumnNumber = iColumnNumber,
            FieldName = "Speed(kph)",
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_Speed);


        CR_DBF_Column Col_FixTime = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Character,
            FieldLength = 20,
            DecimalCount = 0,
            ColumnNumber = iColumnNumber,
            FieldName = "Fix Time",
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_FixTime);


        CR_DBF_Column Col_FixQuality = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Character,
            FieldLength = 20,
            DecimalCount = 0,
            ColumnNumber = iColumnNumber,
            FieldName = "Fix Quality",
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_FixQuality);


        CR_DBF_Column Col_Latitude = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Number,
            FieldLength = 20,
            DecimalCount = 8,
            ColumnNumber = iColumnNumber,
            FieldName = "Lattitude",
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_Latitude);


        CR_DBF_Column Col_Longitude = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Number,
            FieldLength = 20,
            DecimalCount = 8,
            ColumnNumber = iColumnNumber,
            FieldName = "Longitude",
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_Longitude);

        // A narrower width of 10, since it holds a satellite count.
        CR_DBF_Column Col_Satellites = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Character,
            FieldLength = 10,
            DecimalCount = 0,
            ColumnNumber = iColumnNumber,
            FieldName = "Satellites",
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_Satellites);

        // Width 10 with 1 decimal, the only numeric column not using 8 decimals.
        CR_DBF_Column Col_HorizDilution = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Number,
            FieldLength = 10,
            DecimalCount = 1,
            ColumnNumber = iColumnNumber,
            FieldName = "Horizontal Dilution",
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_HorizDilution);

        CR_DBF_Column Col_Altitude = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Number,
            FieldLength = 20,
            DecimalCount = 8,
            ColumnNumber = iColumnNumber,
            FieldName = "Altitude",
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_Altitude);


        CR_DBF_Column Col_Height = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Number,
            FieldLength = 20,
            DecimalCount = 8,
            ColumnNumber = iColumnNumber,
            FieldName = "Height",
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_Height);


        // Labelled "Heading" but filled from the point's TrackAngle in the row loop.
        CR_DBF_Column Col_TrackAngle = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Number,
            FieldLength = 20,
            DecimalCount = 8,
            ColumnNumber = iColumnNumber,
            FieldName = "Heading",
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_TrackAngle);


        // This column starts the sensor reading columns, which run through TSMIP11; each has a
        // cell added at the same position in every row.
        CR_DBF_Column Col_Temp05 = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Number,
            FieldLength = 20,
            DecimalCount = 8,
            ColumnNumber = iColumnNumber,
            FieldName = "Temp05"
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_Temp05);

        CR_DBF_Column Col_Temp1 = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Number,
            FieldLength = 20,
            DecimalCount = 8,
            ColumnNumber = iColumnNumber,
            FieldName = "Temp1"
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_Temp1);


        CR_DBF_Column Col_EM38QP05 = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Number,
            FieldLength = 20,
            DecimalCount = 8,
            ColumnNumber = iColumnNumber,
            FieldName = "EM38QP05"
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_EM38QP05);

        CR_DBF_Column Col_EM38QP1 = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Number,
            FieldLength = 20,
            DecimalCount = 8,
            ColumnNumber = iColumnNumber,
            FieldName = "EM38QP1"
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_EM38QP1);


        CR_DBF_Column Col_EM38IP05 = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Number,
            FieldLength = 20,
            DecimalCount = 8,
            ColumnNumber = iColumnNumber,
            FieldName = "EM38IP05"
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_EM38IP05);

        CR_DBF_Column Col_EM38IP1 = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Number,
            FieldLength = 20,
            DecimalCount = 8,
            ColumnNumber = iColumnNumber,
            FieldName = "EM38IP1"
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_EM38IP1);


        CR_DBF_Column Col_TSMQP05 = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Number,
            FieldLength = 20,
            DecimalCount = 8,
            ColumnNumber = iColumnNumber,
            FieldName = "TSMQP05"
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_TSMQP05);


        CR_DBF_Column Col_TSMQP07 = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Number,
            FieldLength = 20,
            DecimalCount = 8,
            ColumnNumber = iColumnNumber,
            FieldName = "TSMQP07"
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_TSMQP07);


        CR_DBF_Column Col_TSMQP09 = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Number,
            FieldLength = 20,
            DecimalCount = 8,
            ColumnNumber = iColumnNumber,
            FieldName = "TSMQP09"
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_TSMQP09);


        CR_DBF_Column Col_TSMQP11 = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Number,
            FieldLength = 20,
            DecimalCount = 8,
            ColumnNumber = iColumnNumber,
            FieldName = "TSMQP11"
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_TSMQP11);


        CR_DBF_Column Col_TSMIP05 = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Number,
            FieldLength = 20,
            DecimalCount = 8,
            ColumnNumber = iColumnNumber,
            FieldName = "TSMIP05"
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_TSMIP05);


        CR_DBF_Column Col_TSMIP07 = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Number,
            FieldLength = 20,
            DecimalCount = 8,
            ColumnNumber = iColumnNumber,
            FieldName = "TSMIP07"
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_TSMIP07);


        CR_DBF_Column Col_TSMIP09 = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Number,
            FieldLength = 20,
            DecimalCount = 8,
            ColumnNumber = iColumnNumber,
            FieldName = "TSMIP09"
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_TSMIP09);


        CR_DBF_Column Col_TSMIP11 = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Number,
            FieldLength = 20,
            DecimalCount = 8,
            ColumnNumber = iColumnNumber,
            FieldName = "TSMIP11"
        };
        iColumnNumber++;
        dBase_DBF.Columns.Add(Col_TSMIP11);


        // The width is the length of the longest note in the list, taken from maxNote. For notes
        // "abc", null and "hello", maxNote is 5; if every note is null or empty, the width is 0.
        CR_DBF_Column Col_Note = new CR_DBF_Column
        {
            ColumnType = CR_DBF_ColumnType.Character,
            FieldLength = (ushort)maxNote, //Kind of sloppy but the only way I can get this to work.
            DecimalCount = 8,
            ColumnNumber = iColumnNumber,
            FieldName = "Notes",
        };
        // The schema is now complete at 32 columns, and every row built below must add exactly 32
        // cells in this same order.
        dBase_DBF.Columns.Add(Col_Note);




        double SWAT_HQ_Latitude = 0;
        double SWAT_HQ_Longitude = 0;

        // Each point yields exactly one shape record and one dBase row, added at the end of the
        // body so both lists keep the same order and count.
        foreach (GetLorbebexPoints_DTO point in lorbebexPoints)
        {
            double dLat = Convert.ToDouble(point.Latitude);
            double dLon = Convert.ToDouble(point.Longitude);

            Double DistanceToSWAT_HQ = CRLatLon_Manager.DistanceTo(SWAT_HQ_Latitude, SWAT_HQ_Longitude, dLat, dLon, 'm');

            // Shapefile convention puts longitude in X and latitude in Y.
            PointRecord pointRecord = new PointRecord();
            pointRecord.X = dLon;
            pointRecord.Y = dLat;

            // Cells are positional: the n-th cell added fills column n, so inserting or reordering
            // a cell here needs the same change in the schema above.
            CR_DBF_Row dBaseRow = new CR_DBF_Row();

            // Null or empty text becomes "", giving the DBF writer a non-null value.
            CR_DBF_Character_Cell Cell_FarmName = new CR_DBF_Character_Cell { Value = string.IsNullOrEmpty(point.FarmName) ? "" : point.FarmName };
            dBaseRow.Cells.Add(Cell_FarmName);

            CR_DBF_Character_Cell Cell_FieldName = new CR_DBF_Character_Cell { Value = string.IsNullOrEmpty(point.FieldName) ? "" : point.FieldName };
            dBaseRow.Cells.Add(Cell_FieldName);

            // LocalDate must contain at least one space when not empty, because both split parts
            // are read. A value shaped "<date> <time> <offset>" keeps "<date> <time>" and drops
            // the offset.
            string LocalTime = "";
            if (string.IsNullOrEmpty(point.LocalDate))
            {
                LocalTime = "";
            }
            else
            {
                string[] localSplit = point.LocalDate.Split(' ');
                LocalTime = localSplit[0] + " " + localSplit[1]; //IE. 2019/11/05 11:12:09 +13:
            }

            var tmpLocalTime = new CR_DBF_Character_Cell();
            tmpLocalTime.Value = LocalTime;
            dBaseRow.Cells.Add(tmpLocalTime);

            // Number cells take the text exactly as sent, so the formatting and precision in the
            // file match the source.
            CR_DBF_Number_Cell Cell_SupplyVoltage = new CR_DBF_Number_Cell { Value = string.IsNullOrEmpty(point.SupplyVoltage) ? "" : point.SupplyVoltage };
            dBaseRow.Cells.Add(Cell_SupplyVoltage);

            CR_DBF_Number_Cell Cell_CPUTemp = new CR_DBF_Number_Cell { Value = string.IsNullOrEmpty(point.CPUTemp) ? "" : point.CPUTemp };
            dBaseRow.Cells.Add(Cell_CPUTemp);


            CR_DBF_Character_Cell Cell_Sensor = new CR_DBF_Character_Cell { Value = string.IsNullOrEmpty(point.Sensor) ? "" : point.Sensor };
            dBaseRow.Cells.Add(Cell_Sensor);

            CR_DBF_Character_Cell Cell_GPSValid = new CR_DBF_Character_Cell { Value = string.IsNullOrEmpty(point.GPSValid) ? "" : point.GPSValid };
            dBaseRow.Cells.Add(Cell_GPSValid);

            CR_DBF_Number_Cell Cell_Speed = new CR_DBF_Number_Cell { Value = string.IsNullOrEmpty(point.Speed) ? "" : point.Speed };
            dBaseRow.Cells.Add(Cell_Speed);


            CR_DBF_Character_Cell Cell_FixTime = new CR_DBF_Character_Cell();
            // FixTime must be a parseable date/time string. DateTime.Parse throws on null or
            // unreadable text, which aborts the export before any file is written.
            DateTime fixTime_Date = DateTime.Parse(point.FixTime);
            // 12-hour clock with an AM/PM designator and a signed hour offset. For example,
            // 14:05:09 becomes "02:05:09 PM" followed by the offset. DateTime.Parse converts any
            // offset in the text to local time, so zz shows the machine's local offset.
            string tmp = fixTime_Date.ToString("hh:mm:ss tt zz");
            Cell_FixTime.Value = string.IsNullOrEmpty(tmp) ? "" : tmp;
            dBaseRow.Cells.Add(Cell_FixTime);


            CR_DBF_Number_Cell Cell_FixQuality = new CR_DBF_Number_Cell { Value = string.IsNullOrEmpty(point.FixQuality) ? "" : point.FixQuality };
            dBaseRow.Cells.Add(Cell_FixQuality);

            // Latitude and Longitude are stored from the original strings, not from the doubles
            // used for the geometry.
            CR_DBF_Number_Cell Cell_Latitude = new CR_DBF_Number_Cell { Value = string.IsNullOrEmpty(point.Latitude) ? "" : point.Latitude };
            dBaseRow.Cells.Add(Cell_Latitude);

            CR_DBF_Number_Cell Cell_Longitude = new CR_DBF_Number_Cell { Value = string.IsNullOrEmpty(point.Longitude) ? "" : point.Longitude };
            dBaseRow.Cells.Add(Cell_Longitude);

            CR_DBF_Number_Cell Cell_Satellites = new CR_DBF_Number_Cell { Value = string.IsNullOrEmpty(point.Satellites) ? "" : point.Satellites };
            dBaseRow.Cells.Add(Cell_Satellites);

            CR_DBF_Number_Cell Cell_HD = new CR_DBF_Number_Cell { Value = string.IsNullOrEmpty(point.HorizontalDilution) ? "" : point.HorizontalDilution };
            dBaseRow.Cells.Add(Cell_HD);

            CR_DBF_Number_Cell Cell_Altitude = new CR_DBF_Number_Cell { Value = string.IsNullOrEmpty(point.Altitude) ? "" : point.Altitude };
            dBaseRow.Cells.Add(Cell_Altitude);

            CR_DBF_Number_Cell Cell_Height = new CR_DBF_Number_Cell { Value = string.IsNullOrEmpty(point.Height) ? "" : point.Height };
            dBaseRow.Cells.Add(Cell_Height);

            CR_DBF_Number_Cell Cell_TrackAngle = new CR_DBF_Number_Cell { Value = string.IsNullOrEmpty(point.TrackAngle) ? "" : point.TrackAngle };
            dBaseRow.Cells.Add(Cell_TrackAngle);

            CR_DBF_Number_Cell Cell_Temp05 = new CR_DBF_Number_Cell { Value = string.IsNullOrEmpty(point.Temp05) ? "" : point.Temp05 };
            dBaseRow.Cells.Add(Cell_Temp05);

            CR_DBF_Number_Cell Cell_Temp1 = new CR_DBF_Number_Cell { Value = string.IsNullOrEmpty(point.Temp1) ? "" : point.Temp1 };
            dBaseRow.Cells.Add(Cell_Temp1);

            CR_DBF_Number_Cell Cell_EM38QP05 = new CR_DBF_Number_Cell { Value = string.IsNullOrEmpty(point.EM38QP05) ? "" : point.EM38QP05 };
            dBaseRow.Cells.Add(Cell_EM38QP05);

            CR_DBF_Number_Cell Cell_EM38QP1 = new CR_DBF_Number_Cell { Value = string.IsNullOrEmpty(point.EM38QP1) ? "" : point.EM38QP1 };
            dBaseRow.Cells.Add(Cell_EM38QP1);

            CR_DBF_Number_Cell Cell_EM38IP05 = new CR_DBF_Number_Cell { Value = string.IsNullOrEmpty(point.EM38IP05) ? "" : point.EM38IP05 };
            dBaseRow.Cells.Add(Cell_EM38IP05);

            CR_DBF_Number_Cell Cell_EM38IP1 = new CR_DBF_Number_Cell { Value = string.IsNullOrEmpty(point.EM38IP1) ? "" : point.EM38IP1 };
            dBaseRow.Cells.Add(Cell_EM38IP1);

            CR_DBF_Number_Cell Cell_TSMQP05 = new CR_DBF_Number_Cell { Value = string.IsNullOrEmpty(point.TSMQP05) ? "" : point.TSMQP05 };
            dBaseRow.Cells.Add(Cell_TSMQP05);

            CR_DBF_Number_Cell Cell_TSMQP07 = new CR_DBF_Number_Cell { Value = string.IsNullOrEmpty(point.TSMQP07) ? "" : point.TSMQP07 };
            dBaseRow.Cells.Add(Cell_TSMQP07);

            CR_DBF_Number_Cell Cell_TSMQP09 = new CR_DBF_Number_Cell { Value = string.IsNullOrEmpty(point.TSMQP09) ? "" : point.TSMQP09 };
            dBaseRow.Cells.Add(Cell_TSMQP09);

            CR_DBF_Number_Cell Cell_TSMQP11 = new CR_DBF_Number_Cell { Value = string.IsNullOrEmpty(point.TSMQP11) ? "" : point.TSMQP11 };
            dBaseRow.Cells.Add(Cell_TSMQP11);

            CR_DBF_Number_Cell Cell_TSMIP05 = new CR_DBF_Number_Cell { Value = string.IsNullOrEmpty(point.TSMIP05) ? "" : point.TSMIP05 };
            dBaseRow.Cells.Add(Cell_TSMIP05);

            CR_DBF_Number_Cell Cell_TSMIP07 = new CR_DBF_Number_Cell { Value = string.IsNullOrEmpty(point.TSMIP07) ? "" : point.TSMIP07 };
            dBaseRow.Cells.Add(Cell_TSMIP07);

            CR_DBF_Number_Cell Cell_TSMIP09 = new CR_DBF_Number_Cell { Value = string.IsNullOrEmpty(point.TSMIP09) ? "" : point.TSMIP09 };
            dBaseRow.Cells.Add(Cell_TSMIP09);

            CR_DBF_Number_Cell Cell_TSMIP11 = new CR_DBF_Number_Cell { Value = string.IsNullOrEmpty(point.TSMIP11) ? "" : point.TSMIP11 };
            dBaseRow.Cells.Add(Cell_TSMIP11);






            // Added last to match the Notes column. No note is longer than the column width,
            // because that width came from the longest note.
            CR_DBF_Character_Cell Cell_Note = new CR_DBF_Character_Cell { Value = string.IsNullOrEmpty(point.Note) ? "" : point.Note };
            dBaseRow.Cells.Add(Cell_Note);


            // Both lists grow together, which keeps each record paired with its row by index.
            shapeFile.Records.Add(pointRecord);
            dBase_DBF.Rows.Add(dBaseRow);
        }

        // One call serialises the records into both the main geometry bytes and the index bytes.
        GetBytesResult results = shapeFile.GetBytes();

        // The .shp and .shx files are written first, then the .dbf; all three share the base name.
        CRIO.File.WriteAllBytes(shapeFileSavePath, results.shpbytes);
        CRIO.File.WriteAllBytes(shapeFileSavePath_shx_New, results.shxbytes);

        // Save serialises the column definitions and all rows into one byte array.
        var dBase_DBF_bytes = dBase_DBF.Save();
        CRIO.File.WriteAllBytes(dBaseFileSavePath_dbf_New, dBase_DBF_bytes);

        // The manager receives only the target path as a string; no point data is passed to it
        // here.
        GKTVAFManager.SaveStandard_EC_PELDANEX_VAF(PELDANEX_VAFFileSavePath.ToString());
    }
}
