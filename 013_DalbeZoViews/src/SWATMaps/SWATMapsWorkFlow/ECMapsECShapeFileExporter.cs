/*
 * Writes a list of field points as a point shapefile. Each kept point becomes one shape record in
 * the .shp/.shx pair and one row in a fourteen-column .dbf table, and a companion file is then
 * saved through the injected PELDANEX_VAF_Manager. Export makes a first pass over the points to
 * size the variable-width Note and Email columns, then defines the columns. A second pass builds
 * records and rows in lockstep, logs and skips points not flagged for work, and drops points that
 * repeat the last written position unless they carry border data. All bytes are written only after
 * both passes finish.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.LorbeBex;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Documents;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    [CropRecordsPCL.SRDISingleton]
    public class ECMapsECShapeFileExporter
    {
        /// <summary>
        /// Used only at the end of Export, to save the companion file next to the shapefile parts.
        /// </summary>
        PELDANEX_VAF_Manager peldanexVAFManager;
        /// <summary>
        /// The .shp, .shx and .dbf bytes all go through this abstraction, with one WriteAllBytes
        /// call per part.
        /// </summary>
        ICRIO crIO;
        /// <summary>
        /// Both dependencies are stored as given. Export otherwise works only with locals, so
        /// repeated Export calls on one instance do not affect each other.
        /// </summary>
        public ECMapsECShapeFileExporter(PELDANEX_VAF_Manager peldanexVAFManager, ICRIO crIO)
        {
            this.peldanexVAFManager = peldanexVAFManager;
            this.crIO = crIO;
        }

        /// <summary>
        /// saveFileName is expected to contain ".shp"; the other three paths are derived by
        /// replacing that text case-insensitively, so "North.SHP" gives North.shx, North.dbf and
        /// North.PELDANEX_VAF. Every working point needs a non-null note and email, because their
        /// Length is read without a check.
        /// </summary>
        public void Export(string saveFileName, List<LorbebexFieldPoint> masterPoints)
        {
            FilePathApp shp_FilePathName = new FilePathApp(saveFileName);
            FilePathApp shx_FilePathName = shp_FilePathName.Replace(".shp", ".shx", StringComparison.OrdinalIgnoreCase);
            FilePathApp dbf_FilePathName = shp_FilePathName.Replace(".shp", ".dbf", StringComparison.OrdinalIgnoreCase);
            FilePathApp gktvafFilePathName = shp_FilePathName.Replace(".shp", ".PELDANEX_VAF", StringComparison.OrdinalIgnoreCase);
            // Both widths start at zero, so if no point is flagged for work the Note and Email
            // columns are defined with length 0.
            int noteLength = 0;
            int emailLength = 0;
            foreach (LorbebexFieldPoint point in masterPoints)
            {
                // Only points that will be exported count toward the widths, using the same
                // workWithThisPoint filter as the second pass.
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
            // The Note width is capped at 250 to match the 250-character cut applied to each note
            // below. For example, a longest note of 400 characters gives a width of 250, while a
            // longest note of 40 gives 40. The Email width gets no such cap.
            if (noteLength > 250)
            {
                noteLength = 250;
            }
            // Threshold for treating a point as a repeat of the last written position. At this
            // size, only points at effectively identical coordinates fall below it: two
            // consecutive points with the same lat and lon give a distance of 0, so the second is
            // skipped unless it carries border data.
            double minimumDistanceBetweenPointsMeters = 0.0000001;

            // The shapefile and the table are filled side by side. Record i in the shapefile and
            // row i in the table describe the same point, so the two lists must always grow
            // together.
            var shpFile = new ShapeFile();
            var dbf = new CR_DBF();

            // Every record added in the second loop is a PointRecord, matching this shape type.
            shpFile.ShapeType = ShapeType.Point;
            // Numeric columns use width 20 with 8 decimals. The column order set here, numbered 1
            // to 14, must match the order in which cells are added to each row, or values land
            // under the wrong headings.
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

            CR_DBF_Column cr_dbf_col_EC_Shallow = new CR_DBF_Column();
            cr_dbf_col_EC_Shallow.ColumnType = CR_DBF_ColumnType.Number;
            cr_dbf_col_EC_Shallow.FieldLength = 20;
            cr_dbf_col_EC_Shallow.DecimalCount = 8;
            cr_dbf_col_EC_Shallow.ColumnNumber = 4;
            cr_dbf_col_EC_Shallow.FieldName = "EC_Shallow";
            dbf.Columns.Add(cr_dbf_col_EC_Shallow);

            CR_DBF_Column cr_dbf_col_EC_Deep = new CR_DBF_Column();
            cr_dbf_col_EC_Deep.ColumnType = CR_DBF_ColumnType.Number;
            cr_dbf_col_EC_Deep.FieldLength = 20;
            cr_dbf_col_EC_Deep.DecimalCount = 8;
            cr_dbf_col_EC_Deep.ColumnNumber = 5;
            cr_dbf_col_EC_Deep.FieldName = "EC_Deep";
            dbf.Columns.Add(cr_dbf_col_EC_Deep);

            // LocalDate is stored as text; its values use the pattern yyyyMMdd_HHmmss, which is 15
            // characters (8 digits, an underscore, 6 digits) and fits well inside the width of 37.
            CR_DBF_Column cr_dbf_col_DateTime = new CR_DBF_Column();
            cr_dbf_col_DateTime.ColumnType = CR_DBF_ColumnType.Character;
            cr_dbf_col_DateTime.FieldLength = 37;
            cr_dbf_col_DateTime.DecimalCount = 0;
            cr_dbf_col_DateTime.ColumnNumber = 6;
            cr_dbf_col_DateTime.FieldName = "LocalDate";
            dbf.Columns.Add(cr_dbf_col_DateTime);

            // Farm and Field are 20 characters wide; the matching cells are cut to at most 20
            // characters when each row is built.
            CR_DBF_Column cr_dbf_col_farm = new CR_DBF_Column();
            cr_dbf_col_farm.ColumnType = CR_DBF_ColumnType.Character;
            cr_dbf_col_farm.FieldLength = 20;
            cr_dbf_col_farm.DecimalCount = 0;
            cr_dbf_col_farm.ColumnNumber = 7;
            cr_dbf_col_farm.FieldName = "Farm";
            dbf.Columns.Add(cr_dbf_col_farm);

            CR_DBF_Column cr_dbf_col_field = new CR_DBF_Column();
            cr_dbf_col_field.ColumnType = CR_DBF_ColumnType.Character;
            cr_dbf_col_field.FieldLength = 20;
            cr_dbf_col_field.DecimalCount = 0;
            cr_dbf_col_field.ColumnNumber = 8;
            cr_dbf_col_field.FieldName = "Field";
            dbf.Columns.Add(cr_dbf_col_field);

            CR_DBF_Column cr_dbf_col_Heading = new CR_DBF_Column();
            cr_dbf_col_Heading.ColumnType = CR_DBF_ColumnType.Number;
            cr_dbf_col_Heading.FieldLength = 20;
            cr_dbf_col_Heading.DecimalCount = 8;
            cr_dbf_col_Heading.ColumnNumber = 9;
            cr_dbf_col_Heading.FieldName = "Heading";
            dbf.Columns.Add(cr_dbf_col_Heading);

            // LSD holds the point's land location text, shortened to 20 characters per row to
            // match this width.
            CR_DBF_Column cr_dbf_col_LSD = new CR_DBF_Column();
            cr_dbf_col_LSD.ColumnType = CR_DBF_ColumnType.Character;
            cr_dbf_col_LSD.FieldLength = 20;
            cr_dbf_col_LSD.DecimalCount = 0;
            cr_dbf_col_LSD.ColumnNumber = 10;
            cr_dbf_col_LSD.FieldName = "LSD";
            dbf.Columns.Add(cr_dbf_col_LSD);

            // The width of 10 matches the 10-character truncation of the border offset text in
            // each row.
            CR_DBF_Column cr_dbf_col_Border = new CR_DBF_Column();
            cr_dbf_col_Border.ColumnType = CR_DBF_ColumnType.Character;
            cr_dbf_col_Border.FieldLength = 10;
            cr_dbf_col_Border.DecimalCount = 0;
            cr_dbf_col_Border.ColumnNumber = 11;
            cr_dbf_col_Border.FieldName = "Border";
            dbf.Columns.Add(cr_dbf_col_Border);

            CR_DBF_Column cr_dbf_col_Note = new CR_DBF_Column();
            cr_dbf_col_Note.ColumnType = CR_DBF_ColumnType.Character;
            // Width comes from the first pass. Convert.ToUInt16 throws OverflowException above
            // 65535, which the 250 cap rules out for Note.
            cr_dbf_col_Note.FieldLength = Convert.ToUInt16(noteLength);
            cr_dbf_col_Note.DecimalCount = 0;
            cr_dbf_col_Note.ColumnNumber = 12;
            cr_dbf_col_Note.FieldName = "Note";
            dbf.Columns.Add(cr_dbf_col_Note);

            CR_DBF_Column cr_dbf_col_Height = new CR_DBF_Column();
            cr_dbf_col_Height.ColumnType = CR_DBF_ColumnType.Number;
            cr_dbf_col_Height.FieldLength = 20;
            cr_dbf_col_Height.DecimalCount = 8;
            cr_dbf_col_Height.ColumnNumber = 13;
            cr_dbf_col_Height.FieldName = "Height";
            dbf.Columns.Add(cr_dbf_col_Height);

            CR_DBF_Column cr_dbf_col_Email = new CR_DBF_Column();
            cr_dbf_col_Email.ColumnType = CR_DBF_ColumnType.Character;
            // Email width is the longest email among working points, uncapped, so Convert.ToUInt16
            // would throw OverflowException if that length passed 65535.
            cr_dbf_col_Email.FieldLength = Convert.ToUInt16(emailLength);
            cr_dbf_col_Email.DecimalCount = 0;
            cr_dbf_col_Email.ColumnNumber = 14;
            cr_dbf_col_Email.FieldName = "Email";
            dbf.Columns.Add(cr_dbf_col_Email);


            // The reference position starts at 0,0, so a first point lying exactly at 0,0 is
            // written only if it carries border information.
            double lastLat = 0;
            double lastLon = 0;
            // Second pass: for each point flagged for work, decide whether to keep it, then build
            // its shape record and its attribute row cell by cell in column order.
            foreach (LorbebexFieldPoint point in masterPoints)
            {
                if (point.workWithThisPoint)
                {
                    // A point is kept if it lies at least the minimum distance in meters from the
                    // last written point, or if it marks a border generation start, end or pause,
                    // or if it has a driver-defined border offset (any value other than NaN).
                    // Border points are therefore kept even when they repeat the previous
                    // position.
                    if (CRLatLon_Manager.DistanceTo(lastLat, lastLon, point.lat, point.lon, 'm') >= minimumDistanceBetweenPointsMeters || point.borderGenerationEnd || point.borderGenerationStart || point.borderGenerationPaused || !double.IsNaN(point.borderOffsetAsDefinedByDriverInField__feet))
                    {
                        // The shape record carries only the coordinates; the same values are also
                        // stored as the Latitude and Longitude cells of the table row.
                        PointRecord record = new PointRecord();
                        record.X = point.lon;
                        record.Y = point.lat;

                        CR_DBF_Row cr_dbf_row = new CR_DBF_Row();
                        CR_DBF_Number_Cell cr_dbf_cell_Latitude = new CR_DBF_Number_Cell();
                        // Invariant culture keeps a period as the decimal separator, so 52.5 is
                        // written as "52.5" even when the system culture uses a comma.
                        cr_dbf_cell_Latitude.Value = point.lat.ToString(CultureInfo.InvariantCulture);
                        cr_dbf_row.Cells.Add(cr_dbf_cell_Latitude);

                        CR_DBF_Number_Cell cr_dbf_cell_Longitude = new CR_DBF_Number_Cell();
                        cr_dbf_cell_Longitude.Value = point.lon.ToString(CultureInfo.InvariantCulture);
                        cr_dbf_row.Cells.Add(cr_dbf_cell_Longitude);

                        CR_DBF_Number_Cell cr_dbf_cell_Speed = new CR_DBF_Number_Cell();
                        cr_dbf_cell_Speed.Value = point.speed.ToString(CultureInfo.InvariantCulture);
                        cr_dbf_row.Cells.Add(cr_dbf_cell_Speed);

                        CR_DBF_Number_Cell cr_dbf_cell_ec05 = new CR_DBF_Number_Cell();
                        cr_dbf_cell_ec05.Value = point.ec05.ToString(CultureInfo.InvariantCulture);
                        cr_dbf_row.Cells.Add(cr_dbf_cell_ec05);

                        CR_DBF_Number_Cell cr_dbf_cell_ec10 = new CR_DBF_Number_Cell();
                        cr_dbf_cell_ec10.Value = point.ec10.ToString(CultureInfo.InvariantCulture);
                        cr_dbf_row.Cells.Add(cr_dbf_cell_ec10);

                        CR_DBF_Character_Cell cr_dbf_cell_DateTime = new CR_DBF_Character_Cell();
                        cr_dbf_cell_DateTime.Value = point.dt.ToString("yyyyMMdd_HHmmss");
                        cr_dbf_row.Cells.Add(cr_dbf_cell_DateTime);

                        CR_DBF_Character_Cell cr_dbf_cell_farm = new CR_DBF_Character_Cell();
                        // Names of 20 or more characters keep only their first 20. For example, a
                        // 25-character farm name is cut to characters 0 to 19, and a 12-character
                        // name passes unchanged.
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

                        CR_DBF_Number_Cell cr_dbf_cell_Heading = new CR_DBF_Number_Cell();
                        cr_dbf_cell_Heading.Value = point.trackingAngle.ToString(CultureInfo.InvariantCulture);
                        cr_dbf_row.Cells.Add(cr_dbf_cell_Heading);

                        CR_DBF_Character_Cell cr_dbf_cell_locLocation = new CR_DBF_Character_Cell();
                        // Land location text goes through String_Helper.Truncate with a limit of
                        // 20 and an empty suffix, in line with the LSD column width.
                        cr_dbf_cell_locLocation.Value = CropRecordsPCL.Helper.String_Helper.Truncate(point.landLocation.ToString(), 20, "");
                        cr_dbf_row.Cells.Add(cr_dbf_cell_locLocation);

                        CR_DBF_Character_Cell cr_dbf_cell_BorderOffsetMeasured = new CR_DBF_Character_Cell();
                        // A null offset becomes an empty string. After truncation to 10
                        // characters, any "NaN" text is removed, so an unset offset leaves the
                        // cell empty instead of showing NaN.
                        cr_dbf_cell_BorderOffsetMeasured.Value = CropRecordsPCL.Helper.String_Helper.Truncate((point.originalBorderOffsetPassed ?? ""), 10, "").Replace("NaN", "");
                        cr_dbf_row.Cells.Add(cr_dbf_cell_BorderOffsetMeasured);

                        CR_DBF_Character_Cell cr_dbf_cell_note = new CR_DBF_Character_Cell();
                        // Notes longer than 250 characters are cut to 250, the same cap used for
                        // the Note column width.
                        if (point.note.Length > 250)
                        {
                            cr_dbf_cell_note.Value = point.note.Substring(0, 250);
                        }
                        else
                        {
                            cr_dbf_cell_note.Value = point.note;
                        }
                        cr_dbf_row.Cells.Add(cr_dbf_cell_note);

                        CR_DBF_Number_Cell cr_dbf_cell_Height = new CR_DBF_Number_Cell();
                        cr_dbf_cell_Height.Value = point.height.ToString(CultureInfo.InvariantCulture);
                        cr_dbf_row.Cells.Add(cr_dbf_cell_Height);

                        CR_DBF_Character_Cell cr_dbf_cell_email = new CR_DBF_Character_Cell();
                        // Emails longer than 250 characters are cut to 250.
                        if (point.email.Length > 250)
                        {
                            cr_dbf_cell_email.Value = point.email.Substring(0, 250);
                        }
                        else
                        {
                            cr_dbf_cell_email.Value = point.email;
                        }
                        cr_dbf_row.Cells.Add(cr_dbf_cell_email);

                        // Record and row are appended one after the other so their positions in
                        // the two lists stay aligned.
                        shpFile.Records.Add(record);
                        dbf.Rows.Add(cr_dbf_row);


                        // Only written points update the reference position, so later points are
                        // compared against the last point actually exported, not the last one
                        // seen.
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
            // GetBytes returns both the main shape bytes and the index bytes, written to the .shp
            // and .shx paths respectively.
            crIO.File.WriteAllBytes(shp_FilePathName, result.shpbytes);
            crIO.File.WriteAllBytes(shx_FilePathName, result.shxbytes);

            // The table is serialized only after every row has been added.
            byte[] dbfBytes = dbf.Save();
            crIO.File.WriteAllBytes(dbf_FilePathName, dbfBytes);
            // The companion file is saved last, after the three shapefile parts, using the path
            // derived from saveFileName at the start.
            peldanexVAFManager.SaveStandard_EC_PELDANEX_VAF(gktvafFilePathName.ToString());

        }



    }
}
