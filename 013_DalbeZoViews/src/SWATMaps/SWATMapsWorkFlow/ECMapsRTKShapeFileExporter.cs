/*
 * Exports field points as a point shapefile carrying GPS quality attributes alongside position,
 * speed, names, notes and border data. Each kept point becomes one shape record in the .shp/.shx
 * pair and one row in an eighteen-column .dbf table, and a companion file is then saved through
 * the injected PELDANEX_VAF_Manager. Export scans the working points to size the Note and Email
 * columns, defines the columns, then walks the points again. On that second walk it logs and skips
 * non-working points and drops repeats of the last written position unless they carry border data.
 * Shape records and table rows are appended in lockstep, and all bytes are written only after the
 * loop ends.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.LorbeBex;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    [CropRecordsPCL.SRDISingleton]
    public class ECMapsRTKShapeFileExporter
    {
        /// <summary>
        /// Used only after the shapefile parts are written, to save the companion file beside them.
        /// </summary>
        PELDANEX_VAF_Manager peldanexVAFManager;
        /// <summary>
        /// All three shapefile parts are written through this abstraction, one WriteAllBytes call
        /// each.
        /// </summary>
        ICRIO crIO;
        /// <summary>
        /// Dependencies are stored as given. Export keeps all its working data in locals, so
        /// repeated calls on one instance do not share state.
        /// </summary>
        public ECMapsRTKShapeFileExporter(PELDANEX_VAF_Manager peldanexVAFManager, ICRIO crIO)
        {
            this.peldanexVAFManager = peldanexVAFManager;
            this.crIO = crIO;
        }
        /// <summary>
        /// saveFileName is expected to contain ".shp"; the .shx, .dbf and .PELDANEX_VAF paths come
        /// from replacing that text case-insensitively, so "North.SHP" gives North.shx and so on.
        /// Every working point needs a non-null note and email, because their Length is read
        /// directly.
        /// </summary>
        public void Export(string saveFileName, List<LorbebexFieldPoint> masterPoints)
        {
            FilePathApp shp_FilePathName = new FilePathApp(saveFileName);
            FilePathApp shx_FilePathName = shp_FilePathName.Replace(".shp", ".shx", StringComparison.OrdinalIgnoreCase);
            FilePathApp dbf_FilePathName = shp_FilePathName.Replace(".shp", ".dbf", StringComparison.OrdinalIgnoreCase);
            FilePathApp gktvafFilePathName = shp_FilePathName.Replace(".shp", ".PELDANEX_VAF", StringComparison.OrdinalIgnoreCase);

            // Both widths start at zero; with no working points, the Note and Email columns are
            // defined with length 0.
            int noteLength = 0;
            int emailLength = 0;
            // The widest note and email among working points set the Note and Email column widths.
            foreach (LorbebexFieldPoint point in masterPoints)
            {
                // Only points that the second loop will export count toward the widths.
                if (point.workWithThisPoint)
                {
                    if (point.note.Length > noteLength)
                    {
                        noteLength = point.note.Length;
                    }
                    if (point.email.Length > emailLength)
                    {
                        emailLength = point.email.Length;
                    }
                }
            }
            // The Note width is capped at 250, matching the 250-character truncation of each note
            // in the second loop. A longest note of 400 characters gives width 250; one of 40
            // gives 40.
            if (noteLength > 250)
            {
                noteLength = 250;
            }
            // Threshold in meters below which a point counts as a repeat of the last written
            // position. Two consecutive points with identical coordinates give distance 0 and the
            // second is dropped unless it carries border data.
            double minimumDistanceBetweenPointsMeters = 0.0000001;

            // The shapefile and table are built together; record i and row i must always describe
            // the same point.
            var shpFile = new ShapeFile();
            var dbf = new CR_DBF();


            // Every record added later is a PointRecord, matching this shape type.
            shpFile.ShapeType = ShapeType.Point;

            // Column numbers run from 1 to 18 in the order added here. Each row below adds its
            // cells in exactly this order, so inserting or moving a column means moving the
            // matching cell too.
            CR_DBF_Column cr_dbf_col_latitude = new CR_DBF_Column();
            cr_dbf_col_latitude.ColumnType = CR_DBF_ColumnType.Number;
            cr_dbf_col_latitude.FieldLength = 20;
            cr_dbf_col_latitude.DecimalCount = 8;
            cr_dbf_col_latitude.ColumnNumber = 1;
            cr_dbf_col_latitude.FieldName = "Latitude";
            dbf.Columns.Add(cr_dbf_col_latitude);

            CR_DBF_Column cr_dbf_col_longitude = new CR_DBF_Column();
            cr_dbf_col_longitude.ColumnType = CR_DBF_ColumnType.Number;
            cr_dbf_col_longitude.FieldLength = 20;
            cr_dbf_col_longitude.DecimalCount = 8;
            cr_dbf_col_longitude.ColumnNumber = 2;
            cr_dbf_col_longitude.FieldName = "Longitude";
            dbf.Columns.Add(cr_dbf_col_longitude);

            CR_DBF_Column cr_dbf_col_speed = new CR_DBF_Column();
            cr_dbf_col_speed.ColumnType = CR_DBF_ColumnType.Number;
            cr_dbf_col_speed.FieldLength = 20;
            cr_dbf_col_speed.DecimalCount = 8;
            cr_dbf_col_speed.ColumnNumber = 3;
            cr_dbf_col_speed.FieldName = "Speed";
            dbf.Columns.Add(cr_dbf_col_speed);

            // Satellites, HDOP, VDOP and RTK are numeric columns of width 20 with 8 decimals,
            // filled from the point fields of the same names.
            CR_DBF_Column cr_dbf_col_Satellites = new CR_DBF_Column();
            cr_dbf_col_Satellites.ColumnType = CR_DBF_ColumnType.Number;
            cr_dbf_col_Satellites.FieldLength = 20;
            cr_dbf_col_Satellites.DecimalCount = 8;
            cr_dbf_col_Satellites.ColumnNumber = 4;
            cr_dbf_col_Satellites.FieldName = "Satellites";
            dbf.Columns.Add(cr_dbf_col_Satellites);

            CR_DBF_Column cr_dbf_col_HDOP = new CR_DBF_Column();
            cr_dbf_col_HDOP.ColumnType = CR_DBF_ColumnType.Number;
            cr_dbf_col_HDOP.FieldLength = 20;
            cr_dbf_col_HDOP.DecimalCount = 8;
            cr_dbf_col_HDOP.ColumnNumber = 5;
            cr_dbf_col_HDOP.FieldName = "HDOP";
            dbf.Columns.Add(cr_dbf_col_HDOP);

            CR_DBF_Column cr_dbf_col_VDOP = new CR_DBF_Column();
            cr_dbf_col_VDOP.ColumnType = CR_DBF_ColumnType.Number;
            cr_dbf_col_VDOP.FieldLength = 20;
            cr_dbf_col_VDOP.DecimalCount = 8;
            cr_dbf_col_VDOP.ColumnNumber = 6;
            cr_dbf_col_VDOP.FieldName = "VDOP";
            dbf.Columns.Add(cr_dbf_col_VDOP);

            CR_DBF_Column cr_dbf_col_RTK = new CR_DBF_Column();
            cr_dbf_col_RTK.ColumnType = CR_DBF_ColumnType.Number;
            cr_dbf_col_RTK.FieldLength = 20;
            cr_dbf_col_RTK.DecimalCount = 8;
            cr_dbf_col_RTK.ColumnNumber = 7;
            cr_dbf_col_RTK.FieldName = "RTK";
            dbf.Columns.Add(cr_dbf_col_RTK);

            // LocalDate is 20 characters wide here; its values use the 15-character pattern
            // yyyyMMdd_HHmmss, so they fit.
            CR_DBF_Column cr_dbf_col_DateTime = new CR_DBF_Column();
            cr_dbf_col_DateTime.ColumnType = CR_DBF_ColumnType.Character;
            cr_dbf_col_DateTime.FieldLength = 20;
            cr_dbf_col_DateTime.DecimalCount = 0;
            cr_dbf_col_DateTime.ColumnNumber = 8;
            cr_dbf_col_DateTime.FieldName = "LocalDate";
            dbf.Columns.Add(cr_dbf_col_DateTime);

            // Farm and Field cells are cut to at most 20 characters to match these widths.
            CR_DBF_Column cr_dbf_col_farm = new CR_DBF_Column();
            cr_dbf_col_farm.ColumnType = CR_DBF_ColumnType.Character;
            cr_dbf_col_farm.FieldLength = 20;
            cr_dbf_col_farm.DecimalCount = 0;
            cr_dbf_col_farm.ColumnNumber = 9;
            cr_dbf_col_farm.FieldName = "Farm";
            dbf.Columns.Add(cr_dbf_col_farm);

            CR_DBF_Column cr_dbf_col_field = new CR_DBF_Column();
            cr_dbf_col_field.ColumnType = CR_DBF_ColumnType.Character;
            cr_dbf_col_field.FieldLength = 20;
            cr_dbf_col_field.DecimalCount = 0;
            cr_dbf_col_field.ColumnNumber = 10;
            cr_dbf_col_field.FieldName = "Field";
            dbf.Columns.Add(cr_dbf_col_field);

            // LandLoc holds the point's land location text, truncated to 20 characters per row.
            CR_DBF_Column cr_dbf_col_locLocation = new CR_DBF_Column();
            cr_dbf_col_locLocation.ColumnType = CR_DBF_ColumnType.Character;
            cr_dbf_col_locLocation.FieldLength = 20;
            cr_dbf_col_locLocation.DecimalCount = 0;
            cr_dbf_col_locLocation.ColumnNumber = 11;
            cr_dbf_col_locLocation.FieldName = "LandLoc";
            dbf.Columns.Add(cr_dbf_col_locLocation);

            // Fix is stored as a number even though it sits among the text columns in the column
            // order.
            CR_DBF_Column cr_dbf_col_Fix = new CR_DBF_Column();
            cr_dbf_col_Fix.ColumnType = CR_DBF_ColumnType.Number;
            cr_dbf_col_Fix.FieldLength = 20;
            cr_dbf_col_Fix.DecimalCount = 8;
            cr_dbf_col_Fix.ColumnNumber = 12;
            cr_dbf_col_Fix.FieldName = "Fix";
            dbf.Columns.Add(cr_dbf_col_Fix);

            // Width comes from the first scan. Convert.ToUInt16 throws OverflowException above
            // 65535, which the 250 cap rules out here.
            CR_DBF_Column cr_dbf_col_Note = new CR_DBF_Column();
            cr_dbf_col_Note.ColumnType = CR_DBF_ColumnType.Character;
            cr_dbf_col_Note.FieldLength = Convert.ToUInt16(noteLength);
            cr_dbf_col_Note.DecimalCount = 0;
            cr_dbf_col_Note.ColumnNumber = 13;
            cr_dbf_col_Note.FieldName = "Note";
            dbf.Columns.Add(cr_dbf_col_Note);

            // The width of 10 matches the 10-character truncation of the border offset text.
            CR_DBF_Column cr_dbf_col_Border = new CR_DBF_Column();
            cr_dbf_col_Border.ColumnType = CR_DBF_ColumnType.Character;
            cr_dbf_col_Border.FieldLength = 10;
            cr_dbf_col_Border.DecimalCount = 0;
            cr_dbf_col_Border.ColumnNumber = 14;
            cr_dbf_col_Border.FieldName = "Border";
            dbf.Columns.Add(cr_dbf_col_Border);

            CR_DBF_Column cr_dbf_col_Heading = new CR_DBF_Column();
            cr_dbf_col_Heading.ColumnType = CR_DBF_ColumnType.Number;
            cr_dbf_col_Heading.FieldLength = 20;
            cr_dbf_col_Heading.DecimalCount = 8;
            cr_dbf_col_Heading.ColumnNumber = 15;
            cr_dbf_col_Heading.FieldName = "Heading";
            dbf.Columns.Add(cr_dbf_col_Heading);

            // Email width is the longest email among working points with no cap. Each email cell
            // holds the full text, so no value exceeds this width; a length above 65535 would make
            // Convert.ToUInt16 throw OverflowException.
            CR_DBF_Column cr_dbf_col_email = new CR_DBF_Column();
            cr_dbf_col_email.ColumnType = CR_DBF_ColumnType.Character;
            cr_dbf_col_email.FieldLength = Convert.ToUInt16(emailLength);
            cr_dbf_col_email.DecimalCount = 0;
            cr_dbf_col_email.ColumnNumber = 16;
            cr_dbf_col_email.FieldName = "Email";
            dbf.Columns.Add(cr_dbf_col_email);

            // HeightOfGeoid and RTKGMod are the last two columns, numbers 17 and 18, and their
            // cells are the last two added to each row.
            CR_DBF_Column cr_dbf_col_HeightOfGeoid = new CR_DBF_Column();
            cr_dbf_col_HeightOfGeoid.ColumnType = CR_DBF_ColumnType.Number;
            cr_dbf_col_HeightOfGeoid.FieldLength = 20;
            cr_dbf_col_HeightOfGeoid.DecimalCount = 8;
            cr_dbf_col_HeightOfGeoid.ColumnNumber = 17;
            cr_dbf_col_HeightOfGeoid.FieldName = "HeightOfGeoid";
            dbf.Columns.Add(cr_dbf_col_HeightOfGeoid);

            CR_DBF_Column cr_dbf_col_RTKGMod = new CR_DBF_Column();
            cr_dbf_col_RTKGMod.ColumnType = CR_DBF_ColumnType.Number;
            cr_dbf_col_RTKGMod.FieldLength = 20;
            cr_dbf_col_RTKGMod.DecimalCount = 8;
            cr_dbf_col_RTKGMod.ColumnNumber = 18;
            cr_dbf_col_RTKGMod.FieldName = "RTKGMod";
            dbf.Columns.Add(cr_dbf_col_RTKGMod);

            // The reference position starts at 0,0, so a first point exactly at 0,0 is written
            // only if it carries border information.
            double lastLat = 0;
            double lastLon = 0;
            // Second walk over the points: check the work flag, apply the repeat filter, then
            // build one record and one row per kept point.
            foreach (LorbebexFieldPoint point in masterPoints)
            {
                if (point.workWithThisPoint)
                {
                    // A point is kept if it lies at least the minimum distance from the last
                    // written point, or marks a border generation start, end or pause, or has a
                    // driver-defined border offset other than NaN. Border points survive even when
                    // they repeat the last position.
                    if (CRLatLon_Manager.DistanceTo(lastLat, lastLon, point.lat, point.lon, 'm') >= minimumDistanceBetweenPointsMeters || point.borderGenerationEnd || point.borderGenerationStart || point.borderGenerationPaused || !double.IsNaN(point.borderOffsetAsDefinedByDriverInField__feet))
                    {
                        // The shape record holds only the coordinates; the same values also appear
                        // as the Latitude and Longitude cells.
                        PointRecord record = new PointRecord();
                        record.X = point.lon;
                        record.Y = point.lat;

                        CR_DBF_Row cr_dbf_row = new CR_DBF_Row();
                        CR_DBF_Number_Cell cr_dbf_cell_Latitude = new CR_DBF_Number_Cell();
                        // Invariant culture keeps a period as decimal separator, so 52.5 becomes
                        // "52.5" regardless of the system culture.
                        cr_dbf_cell_Latitude.Value = point.lat.ToString(CultureInfo.InvariantCulture);
                        cr_dbf_row.Cells.Add(cr_dbf_cell_Latitude);

                        CR_DBF_Number_Cell cr_dbf_cell_Longitude = new CR_DBF_Number_Cell();
                        cr_dbf_cell_Longitude.Value = point.lon.ToString(CultureInfo.InvariantCulture);
                        cr_dbf_row.Cells.Add(cr_dbf_cell_Longitude);

                        CR_DBF_Number_Cell cr_dbf_cell_Speed = new CR_DBF_Number_Cell();
                        // Convert.ToString with the invariant culture gives the same
                        // culture-independent text as ToString with that culture does for latitude
                        // and longitude.
                        cr_dbf_cell_Speed.Value = Convert.ToString(point.speed, CultureInfo.InvariantCulture);
                        cr_dbf_row.Cells.Add(cr_dbf_cell_Speed);

                        CR_DBF_Number_Cell cr_dbf_cell_Satellites = new CR_DBF_Number_Cell();
                        cr_dbf_cell_Satellites.Value = Convert.ToString(point.satellites, CultureInfo.InvariantCulture);
                        cr_dbf_row.Cells.Add(cr_dbf_cell_Satellites);

                        CR_DBF_Number_Cell cr_dbf_cell_HDOP = new CR_DBF_Number_Cell();
                        cr_dbf_cell_HDOP.Value = Convert.ToString(point.hdop, CultureInfo.InvariantCulture);
                        cr_dbf_row.Cells.Add(cr_dbf_cell_HDOP);

                        CR_DBF_Number_Cell cr_dbf_cell_VDOP = new CR_DBF_Number_Cell();
                        cr_dbf_cell_VDOP.Value = Convert.ToString(point.vdop, CultureInfo.InvariantCulture);
                        cr_dbf_row.Cells.Add(cr_dbf_cell_VDOP);

                        CR_DBF_Number_Cell cr_dbf_cell_RTK = new CR_DBF_Number_Cell();
                        cr_dbf_cell_RTK.Value = Convert.ToString(point.rtk, CultureInfo.InvariantCulture);
                        cr_dbf_row.Cells.Add(cr_dbf_cell_RTK);


                        CR_DBF_Character_Cell cr_dbf_cell_DateTime = new CR_DBF_Character_Cell();
                        // The timestamp becomes text of the form yyyyMMdd_HHmmss: 8 digits, an
                        // underscore and 6 digits.
                        cr_dbf_cell_DateTime.Value = point.dt.ToString("yyyyMMdd_HHmmss");
                        cr_dbf_row.Cells.Add(cr_dbf_cell_DateTime);

                        CR_DBF_Character_Cell cr_dbf_cell_farm = new CR_DBF_Character_Cell();
                        // Names of 20 or more characters keep only their first 20; for example, a
                        // 25-character farm name loses its last 5 characters, and a shorter name
                        // passes unchanged.
                        if (point.farmName.ToString().Length >= 20)
                        {
                            cr_dbf_cell_farm.Value = point.farmName.ToString().Substring(0, 20);
                        }
                        else
                        {
                            cr_dbf_cell_farm.Value = point.farmName.ToString();
                        }
                        cr_dbf_row.Cells.Add(cr_dbf_cell_farm);

                        CR_DBF_Character_Cell cr_dbf_cell_field = new CR_DBF_Character_Cell();
                        // Same 20-character rule as the farm name, matching the Field column
                        // width.
                        if (point.fieldName.ToString().Length >= 20)
                        {
                            cr_dbf_cell_field.Value = point.fieldName.ToString().Substring(0, 20);
                        }
                        else
                        {
                            cr_dbf_cell_field.Value = point.fieldName.ToString();
                        }
                        cr_dbf_row.Cells.Add(cr_dbf_cell_field);


                        CR_DBF_Character_Cell cr_dbf_cell_locLocation = new CR_DBF_Character_Cell();
                        // String_Helper.Truncate is called with a limit of 20 and an empty suffix,
                        // in line with the LandLoc width.
                        cr_dbf_cell_locLocation.Value = CropRecordsPCL.Helper.String_Helper.Truncate(point.landLocation.ToString(), 20, "");
                        cr_dbf_row.Cells.Add(cr_dbf_cell_locLocation);

                        CR_DBF_Number_Cell cr_dbf_cell_Fix = new CR_DBF_Number_Cell();
                        // The Fix cell is added at this position because Fix is column 12, between
                        // LandLoc and Note.
                        cr_dbf_cell_Fix.Value = Convert.ToString(point.fix, CultureInfo.InvariantCulture);
                        cr_dbf_row.Cells.Add(cr_dbf_cell_Fix);

                        CR_DBF_Character_Cell cr_dbf_cell_note = new CR_DBF_Character_Cell();
                        // Notes go through String_Helper.Truncate with limit 250, the same cap
                        // applied to the Note column width.
                        cr_dbf_cell_note.Value = CropRecordsPCL.Helper.String_Helper.Truncate(point.note, 250, "");
                        cr_dbf_row.Cells.Add(cr_dbf_cell_note);

                        CR_DBF_Character_Cell cr_dbf_cell_BorderOffsetMeasured = new CR_DBF_Character_Cell();
                        // A null offset becomes an empty string. After truncation to 10
                        // characters, any "NaN" text is removed, so an unset offset leaves the
                        // cell blank.
                        cr_dbf_cell_BorderOffsetMeasured.Value = CropRecordsPCL.Helper.String_Helper.Truncate((point.originalBorderOffsetPassed ?? ""), 10, "").Replace("NaN", "");
                        cr_dbf_row.Cells.Add(cr_dbf_cell_BorderOffsetMeasured);

                        CR_DBF_Number_Cell cr_dbf_cell_Heading = new CR_DBF_Number_Cell();
                        cr_dbf_cell_Heading.Value = Convert.ToString(point.trackingAngle, CultureInfo.InvariantCulture);
                        cr_dbf_row.Cells.Add(cr_dbf_cell_Heading);

                        CR_DBF_Character_Cell cr_dbf_cell_email = new CR_DBF_Character_Cell();
                        // The full email is stored; the Email column was sized to the longest
                        // email among working points, so every value fits.
                        cr_dbf_cell_email.Value = point.email.ToString();
                        cr_dbf_row.Cells.Add(cr_dbf_cell_email);

                        CR_DBF_Number_Cell cr_dbf_cell_HeightOfGeoid = new CR_DBF_Number_Cell();
                        // Geoid height and the RTKGMod value use invariant-culture text like the
                        // other number cells.
                        cr_dbf_cell_HeightOfGeoid.Value = Convert.ToString(point.heightofgeoid, CultureInfo.InvariantCulture);
                        cr_dbf_row.Cells.Add(cr_dbf_cell_HeightOfGeoid);

                        CR_DBF_Number_Cell cr_dbf_cell_RTKGMod = new CR_DBF_Number_Cell();
                        cr_dbf_cell_RTKGMod.Value = Convert.ToString(point.rtkgmod, CultureInfo.InvariantCulture);
                        cr_dbf_row.Cells.Add(cr_dbf_cell_RTKGMod);

                        // Record and row are appended one after the other so their positions in
                        // the two lists stay aligned.
                        shpFile.Records.Add(record);
                        dbf.Rows.Add(cr_dbf_row);


                        // Only written points move the reference position, so skipped repeats are
                        // compared against the last exported point.
                        lastLat = point.lat;
                        lastLon = point.lon;
                    }
                }
                else
                {
                    // Each non-working point produces one log line naming this class and method,
                    // obtained through reflection.
                    TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": Skipping point - not working with this point.");
                }

            }
            //point.x is actually lon
            //point.y is actully lat

            CropRecordsPCL.GIS.GetBytesResult result = shpFile.GetBytes();
            // GetBytes returns both the shape bytes and the index bytes, written to the .shp and
            // .shx paths.
            crIO.File.WriteAllBytes(shp_FilePathName, result.shpbytes);
            crIO.File.WriteAllBytes(shx_FilePathName, result.shxbytes);

            // The table is serialized only after every row has been added.
            byte[] dbfBytes = dbf.Save();
            crIO.File.WriteAllBytes(dbf_FilePathName, dbfBytes);
            // The companion file is saved last, using the path derived from saveFileName.
            peldanexVAFManager.SaveStandard_EC_PELDANEX_VAF(gktvafFilePathName.ToString());

        }

    }
}
