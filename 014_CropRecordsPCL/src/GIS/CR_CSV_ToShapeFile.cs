/*
 * Converts a comma-separated log of positions into a point shapefile with a matching dBASE
 * attribute table. The header line sets, column by column, the table's field types and which
 * indices hold latitude, longitude, sensor, note, border and other special fields. Each later line
 * becomes one point and one attribute row. Rows are thinned per sensor: a point is kept when it
 * lies at least minPointSpacing from that sensor's last kept point, or when it carries a note or a
 * border marker. After the whole file is read, the shape, index and table files are written
 * through ICRIO.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Data.Common;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.GIS
{
    /// <summary>
    /// Last kept position for one sensor. A new entry starts at (0, 0), so a sensor's first point
    /// is measured from there and is kept unless it lies within minPointSpacing of that origin.
    /// </summary>
    internal class LatLonHist
    {
        public double lat = 0;
        public double lon = 0;
    }


    /// <summary>
    /// This is a singleton, and its headers, column indexes, records and per-sensor history are all
    /// fields. Each Convert resets them before reading, so one call does not carry over the
    /// previous one's columns and rows.
    /// </summary>
    [SRDISingleton]
    public class CR_CSV_ToShapeFile
    {
        private string[] headers;
        private ShapeFile shp;
        private CR_DBF dbf;
        /// <summary>
        /// Column indices found in the header line; -1 means the header was absent, and because
        /// ProcessRow compares field indices against these, -1 never matches a field.
        /// </summary>
        private int latitude_column = -1;
        private int longitude_column = -1;
        private int zda_column = -1;
        private int sensor_column = -1;
        private int note_column = -1;
        private int borderoffset_column = -1;
        private int email_column = -1;
        /// <summary>
        /// Minimum distance between kept points of the same sensor, set at the start of each
        /// Convert call.
        /// </summary>
        private double minPointSpacing;
        /// <summary>
        /// Keyed by the Sensor field's text. Without a Sensor column every row falls under the
        /// empty-string key, so thinning then runs across all rows together.
        /// </summary>
        private readonly Dictionary<string, LatLonHist> previousLatLonDict = new Dictionary<string, LatLonHist>();

        private readonly ICRIO _crio;

        /// <summary>
        /// Creates an empty point shapefile and table; Convert replaces both, so these matter only
        /// before the first conversion.
        /// </summary>
        public CR_CSV_ToShapeFile(ICRIO crio)
        {
            _crio = crio;
            shp = new ShapeFile();
            shp.ShapeType = ShapeType.Point;

            dbf = new CR_DBF();
        }

        /// <summary>
        /// Returns true without writing anything when the CSV does not exist. Returns false if
        /// reading, parsing or writing throws, and swallows the exception. Files already written
        /// before a failure stay on disk.
        /// </summary>
        public bool Convert(FilePathApp csvFilePath, FilePathApp shpFilePath, double minPointSpacing)
        {
            this.minPointSpacing = minPointSpacing;

            headers = null;
            shp = new ShapeFile();
            shp.ShapeType = ShapeType.Point;
            dbf = new CR_DBF();
            latitude_column = -1;
            longitude_column = -1;
            zda_column = -1;
            sensor_column = -1;
            note_column = -1;
            borderoffset_column = -1;
            email_column = -1;
            previousLatLonDict.Clear();

            try
            {
                if (_crio.File.Exists(csvFilePath))
                {
                    // Opens the path on disk that ICRIO resolves and reads it one line at a time.
                    using (var reader = new StreamReader(_crio.File.GetFilePathOnDisk(csvFilePath).ToString()))
                    {
                        string line = "";
                        long lineNumber = 0;
                        while ((line = reader.ReadLine()) != null)
                        {
                            // Only the first line is treated as headers; every later line, blank
                            // ones included, goes to ProcessRow.
                            if (lineNumber == 0)
                            {
                                ProcessHeaders(line);
                            }
                            else
                            {
                                ProcessRow(line);
                            }
                            lineNumber++;
                        }
                    }

                    // Output is written only after every row has been read.
                    SaveToFile(shpFilePath);
                }
            }
            catch (Exception e)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds one table column per header, in header order, so dbf.Columns[i] describes CSV
        /// field i; ProcessRow relies on this match for fields it does not handle by index. Headers
        /// are split on every comma with no quote handling and compared exactly, so a difference in
        /// case or spacing sends a header to the text-field branch.
        /// </summary>
        bool ProcessHeaders(string line)
        {
            headers = line.Split(',');

            for (int i = 0; i < headers.Length; i++)
            {
                string header = headers[i];
                // Latitude and longitude become numeric fields 20 wide with 8 decimal places.
                if (header == "Latitude")
                {
                    latitude_column = i;
                    CR_DBF_Column column = new CR_DBF_Column();
                    column.ColumnType = CR_DBF_ColumnType.Number;
                    column.FieldLength = 20;
                    column.DecimalCount = 8;
                    column.ColumnNumber = i;
                    column.FieldName = "Latitude";
                    dbf.Columns.Add(column);
                }
                else if (header == "Longitude")
                {
                    longitude_column = i;
                    CR_DBF_Column column = new CR_DBF_Column();
                    column.ColumnType = CR_DBF_ColumnType.Number;
                    column.FieldLength = 20;
                    column.DecimalCount = 8;
                    column.ColumnNumber = i;
                    column.FieldName = "Longitude";
                    dbf.Columns.Add(column);
                }
                else if (
                    header == "EC_Shallow"
                    || header == "EC_Deep"
                    || header == "EC_0to1ft"
                    || header == "EC_1to2ft"
                    || header == "Speed"
                    || header == "ProbeTemp"
                    || header == "Altitude"
                    || header == "HDOP"
                    || header == "Satellites"
                    || header == "Temp05"
                    || header == "Temp1"
                    || header == "TSMQP05"
                    || header == "TSMQP07"
                    || header == "TSMQP09"
                    || header == "TSMQP11"
                    || header == "Temp"
                    || header == "Pitch"
                    || header == "Roll"
                    || header == "Height1"
                    || header == "Height2"
                    || header == "Height"
                    || header == "RTK"
                    || header == "Fix"
                    || header == "Heading"
                    || header == "IP_Shallow" || header == "IP_Deep"

                    )
                {
                    // Known sensor readings all use this numeric format. Their indices are not
                    // stored, because ProcessRow finds their type through dbf.Columns[i].
                    CR_DBF_Column column = new CR_DBF_Column();
                    column.ColumnType = CR_DBF_ColumnType.Number;
                    column.FieldLength = 20;
                    column.DecimalCount = 8;
                    column.ColumnNumber = i;
                    column.FieldName = header;
                    dbf.Columns.Add(column);
                }
                else if (
                   header == "ZDA_Date"
                   )
                {
                    // ZDA_Date is stored as 37-character text, and ProcessRow strips its
                    // surrounding quotes.
                    zda_column = i;
                    CR_DBF_Column column = new CR_DBF_Column();
                    column.ColumnType = CR_DBF_ColumnType.Character;
                    column.FieldLength = 37;
                    column.DecimalCount = 0;
                    column.ColumnNumber = i;
                    column.FieldName = header;
                    dbf.Columns.Add(column);
                }
                else if (
                  header == "BorderOffset"
                  )
                {
                    // The table field is named Border because dBASE field names hold at most 10
                    // characters and BorderOffset has 12.
                    borderoffset_column = i;
                    CR_DBF_Column column = new CR_DBF_Column();
                    column.ColumnType = CR_DBF_ColumnType.Character;
                    column.FieldLength = 10;
                    column.DecimalCount = 0;
                    column.ColumnNumber = i;
                    column.FieldName = "Border"; // shorten name
                    dbf.Columns.Add(column);
                }
                else if (
                header == "Email"
                )
                {
                    // The Email field is 40 characters wide, and ProcessRow truncates values to
                    // that same length.
                    email_column = i;
                    CR_DBF_Column column = new CR_DBF_Column();
                    column.ColumnType = CR_DBF_ColumnType.Character;
                    column.FieldLength = 40;
                    column.DecimalCount = 0;
                    column.ColumnNumber = i;
                    column.FieldName = "Email";
                    dbf.Columns.Add(column);
                }
                else
                {
                    // Any other header becomes a 20-character text field, except Note, which gets
                    // 255. The Sensor index is also stored here so its text can key the spacing
                    // history.
                    ushort charFieldLength = 20;
                    
                    if (header == "Sensor")
                    {
                        sensor_column = i;
                    }
                    if (header == "Note")
                    {
                        note_column = i;
                        charFieldLength = 255;
                    }

                    CR_DBF_Column column = new CR_DBF_Column();
                    column.ColumnType = CR_DBF_ColumnType.Character;
                    column.FieldLength = charFieldLength;
                    column.DecimalCount = 0;
                    column.ColumnNumber = i;
                    column.FieldName = header;
                    dbf.Columns.Add(column);
                }
            }

            return true;
        }

        bool ProcessRow(string line)
        {
            // Without both Latitude and Longitude headers every row is ignored and the output has
            // no points.
            if (latitude_column != -1 && longitude_column != -1)
            {
                // Splits only on commas followed by an even number of double quotes up to the end
                // of the line, that is, commas outside quoted text; the quotes stay in the values.
                // For example, a,"b,c",d gives a, "b,c" and d.
                string[] comps = Regex.Split(line, ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)");

                var shpRecord = new PointRecord();


                double myLatitude = 0;
                double myLongitude = 0;
                CR_DBF_Row dbfRow = new CR_DBF_Row();

                string mySensor = "";
                string myNote = "";
                string myBorder = "";

                for (int i = 0; i < comps.Length; i++)
                {
                    string comp = comps[i];

                    if (i == latitude_column)
                    {
                        double latitude = 0;
                        double.TryParse(comp, NumberStyles.Any, CultureInfo.InvariantCulture, out latitude);
                        // Shapefile Y holds latitude and X holds longitude; text that fails to
                        // parse leaves 0 on that axis.
                        shpRecord.Y = latitude;

                        myLatitude = latitude;

                        var cell = new CR_DBF_Number_Cell();
                        // The table cell keeps the raw text, not the parsed number.
                        cell.Value = comp;
                        dbfRow.Cells.Add(cell);
                    }
                    else if (i == longitude_column)
                    {
                        double longitude = 0;
                        double.TryParse(comp, NumberStyles.Any, CultureInfo.InvariantCulture, out longitude);
                        shpRecord.X = longitude;

                        myLongitude = longitude;

                        var cell = new CR_DBF_Number_Cell();
                        cell.Value = comp;
                        dbfRow.Cells.Add(cell);
                    }
                    else if (i == zda_column)
                    {
                        var cell = new CR_DBF_Character_Cell();
                        // Removes any leading and trailing quote characters, which the split
                        // leaves in place.
                        string temp = comp.TrimStart('"').TrimEnd('"');
                        cell.Value = temp;
                        dbfRow.Cells.Add(cell);
                    }
                    else if (i == sensor_column)
                    {
                        var cell = new CR_DBF_Character_Cell();
                        cell.Value = comp;
                        dbfRow.Cells.Add(cell);
                        mySensor = comp;
                    }
                    else if (i == note_column)
                    {
                        var cell = new CR_DBF_Character_Cell();
                        cell.Value = comp;
                        dbfRow.Cells.Add(cell);
                        myNote = comp;
                    }
                    else if (i == borderoffset_column)
                    {
                        var cell = new CR_DBF_Character_Cell();
                        cell.Value = comp;
                        dbfRow.Cells.Add(cell);
                        myBorder = comp;
                    }
                    else if (i == email_column)
                    {
                        // Shorten the length of the email
                        var cell = new CR_DBF_Character_Cell();
                        // Matches the 40-character Email field so the value fits; the empty third
                        // argument adds nothing after the cut.
                        var maxLen = 40;
                        string temp = String_Helper.Truncate(comp,  maxLen, "");
                        cell.Value = temp;
                        dbfRow.Cells.Add(cell);
                    }
                    else if (dbf.Columns[i].ColumnType == CR_DBF_ColumnType.Number)
                    {
                        var cell = new CR_DBF_Number_Cell();
                        cell.Value = comp;
                        dbfRow.Cells.Add(cell);
                    }
                    else
                    {
                        var cell = new CR_DBF_Character_Cell();
                        cell.Value = comp;
                        dbfRow.Cells.Add(cell);
                    }
                }


                LatLonHist latlonhist = null;
                // Fetches or creates this sensor's history entry, so each Sensor value is thinned
                // on its own.
                if (previousLatLonDict.ContainsKey(mySensor))
                {
                    latlonhist = previousLatLonDict[mySensor];
                }
                else
                {
                    latlonhist = new LatLonHist();
                    previousLatLonDict.Add(mySensor, latlonhist);
                }

                // Distance from the sensor's last kept point, computed by
                // CRLatLon_Manager.DistanceTo with the 'm' unit code and compared with
                // minPointSpacing in that unit.
                double distance = CRLatLon_Manager.DistanceTo(latlonhist.lat, latlonhist.lon, myLatitude, myLongitude, 'm');

                bool addThis = distance >= minPointSpacing;
                bool isNote = myNote != "";
                bool isBorder = false;
                if (myBorder != null)
                {
                    // Border rows are recognised by a leading "(S)" or "(E)" in the BorderOffset
                    // text.
                    isBorder = myBorder.StartsWith("(S)") || myBorder.StartsWith("(E)");
                }

                // A note or border marker keeps a row even when it is too close. The shape record
                // and table row are added together, so record n in the shapefile matches row n in
                // the table.
                if (addThis || isNote || isBorder)
                {
                    shp.Records.Add(shpRecord);
                    dbf.Rows.Add(dbfRow);

                    // Only points kept for spacing move the reference position. With spacing 5 and
                    // a kept point A, a row 3 away that has a note is written, but the next row is
                    // still measured from A.
                    if (addThis)
                    {
                        latlonhist.lat = myLatitude;
                        latlonhist.lon = myLongitude;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Derives the index and table paths by replacing ".shp" in the output path. It then writes
        /// the shape bytes, the index bytes and the table bytes in that order, the first two coming
        /// from a single GetBytes call.
        /// </summary>
        bool SaveToFile(FilePathApp shpFilePath)
        {
            var shxFilePath = shpFilePath.Replace(".shp", ".shx");
            var dbfFilePath = shpFilePath.Replace(".shp", ".dbf");

            var shpresult = shp.GetBytes();
            _crio.File.WriteAllBytes(shpFilePath, shpresult.shpbytes); 
            _crio.File.WriteAllBytes(shxFilePath, shpresult.shxbytes);

            var dbfbytes = dbf.Save();
            _crio.File.WriteAllBytes(dbfFilePath, dbfbytes);

            return true;
        }
    }
}
