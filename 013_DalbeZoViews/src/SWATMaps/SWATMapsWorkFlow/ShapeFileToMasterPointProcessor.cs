/*
 * Loads a shapefile from disk and refills the caller's masterPoints list with one field point per
 * attribute-table row, then returns the number of rows. Columns are found by name once before the
 * loop, and the two EC readings each fall back to a second column name. Each row's cells are then
 * read as text and parsed with the invariant culture into position, EC readings, timestamp, border
 * offset and heading. The border offset may carry a start, end or pause marker. When the override
 * flag is set, the given border offset is stamped on every point.
 */
using CropRecordsPCL.LorbeBex;
using System.Globalization;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;

public class ShapeFileToMasterPointProcessor
{
    public static long ProcessShapefileIntoMasterPoints(string shapeFilePath, List<LorbebexFieldPoint> masterPoints, double NewBorderOffset__feet, bool ConfirmBorderOverrideCheckbox)
    {
        var currentShapeFile = CropRecordsPCL.GIS.ShapeFile.LoadShapeFile(shapeFilePath, null);
        // An empty table returns 0 before masterPoints.Clear runs, so the caller's existing points
        // stay as they were.
        if (currentShapeFile.CR_DBF.Rows.Count == 0)
        {
            return 0;
        }

        int latColumn = currentShapeFile.FindColumnNumber("Latitude");
        int lonColumn = currentShapeFile.FindColumnNumber("Longitude");
        int DateColumn = currentShapeFile.FindColumnNumber("LocalDate");
        int BorderColumn = currentShapeFile.FindColumnNumber("Border");

        // The -1 index is never read on its own, because the paired found flag gates each read.
        // When neither EC_Shallow nor TSMQP07 exists, ec05 keeps the value the new point starts
        // with. EC_Shallow wins when both names are present.
        int EC05ColumnToUse = -1;
        bool foundEC05Column = false;
        if (currentShapeFile.DoesColumnExist("EC_Shallow"))
        {
            EC05ColumnToUse = currentShapeFile.FindColumnNumber("EC_Shallow");
            foundEC05Column = true;
        }
        else if (currentShapeFile.DoesColumnExist("TSMQP07"))
        {
            EC05ColumnToUse = currentShapeFile.FindColumnNumber("TSMQP07");
            foundEC05Column = true;
        }

        // The deep reading is located the same way, with EC_Deep tried first and TSMQP09 as the
        // fallback.
        int EC10ColumnToUse = -1;
        bool foundEC10Column = false;
        if (currentShapeFile.DoesColumnExist("EC_Deep"))
        {
            EC10ColumnToUse = currentShapeFile.FindColumnNumber("EC_Deep");
            foundEC10Column = true;
        }
        else if (currentShapeFile.DoesColumnExist("TSMQP09"))
        {
            EC10ColumnToUse = currentShapeFile.FindColumnNumber("TSMQP09");
            foundEC10Column = true;
        }

        int TrackingAngleColumn = currentShapeFile.FindColumnNumber("Heading");

        // The list is cleared only after the file has loaded and the columns are resolved. It is
        // filled in place, so the result reaches the caller through its own list reference.
        masterPoints.Clear();

        for (int currentRow = 0; currentRow < currentShapeFile.CR_DBF.Rows.Count; currentRow++)
        {
            LorbebexFieldPoint fieldPoint = new LorbebexFieldPoint();
            CropRecordsPCL.GIS.CR_DBF_Row thisDbfRow = currentShapeFile.CR_DBF.Rows[currentRow];

            // double.Parse reads with the invariant culture and throws on a blank cell, which stops the
            // whole load with masterPoints partly filled.
            fieldPoint.lat = double.Parse(thisDbfRow.Cells[latColumn] + "", CultureInfo.InvariantCulture);
            fieldPoint.lon = double.Parse(thisDbfRow.Cells[lonColumn] + "", CultureInfo.InvariantCulture);

            if (foundEC05Column)
            {
                fieldPoint.ec05 = double.Parse(thisDbfRow.Cells[EC05ColumnToUse] + "", CultureInfo.InvariantCulture);
            }

            if (foundEC10Column)
            {
                fieldPoint.ec10 = double.Parse(thisDbfRow.Cells[EC10ColumnToUse] + "", CultureInfo.InvariantCulture);
            }

            // The compensated values start equal to the raw readings, and nothing in this method
            // adjusts them.
            fieldPoint.compensated_ec05 = fieldPoint.ec05;
            fieldPoint.compensated_ec10 = fieldPoint.ec10;

            fieldPoint.dt = CropRecordsPCL.Helper.Date.ParseYYYYMMDD_HHMMSSString(thisDbfRow.Cells[DateColumn] + "");

            fieldPoint.lorbebexpointid = Guid.Empty;

            fieldPoint.point05Valid = true;
            fieldPoint.point10Valid = true;

            fieldPoint.workWithThisPoint = true;
          
            // Appending "" turns a null cell into an empty string and any other cell value into
            // its text. The blank test below therefore also catches a missing value.
            fieldPoint.originalBorderOffsetPassed = thisDbfRow.Cells[BorderColumn] + "";
            if (fieldPoint.originalBorderOffsetPassed == "")
            {
                fieldPoint.borderOffsetAsDefinedByDriverInField__feet = double.NaN;
            }
            //Check to see if the Border Offset has S/S/S E/E/E P/P/P in it
            else if ((thisDbfRow.Cells[BorderColumn] + "").ToString().ToLower().Contains("s"))
            {
                // The tests run on the lowercased text in the order s, e, p, so the first marker
                // letter found decides which flag is set. For example, "12.5(S)" becomes
                // "12.5(s)", the "(s)" is removed, 12.5 is stored and borderGenerationStart is
                // set.
                fieldPoint.borderGenerationStart = true;
                fieldPoint.borderOffsetAsDefinedByDriverInField__feet = System.Convert.ToDouble((thisDbfRow.Cells[BorderColumn] + "").ToString().ToLower().Replace("(s)", ""), CultureInfo.InvariantCulture);
            }
            else if ((thisDbfRow.Cells[BorderColumn] + "").ToString().ToLower().Contains("e"))
            {
                fieldPoint.borderGenerationEnd = true;
                fieldPoint.borderOffsetAsDefinedByDriverInField__feet = System.Convert.ToDouble((thisDbfRow.Cells[BorderColumn] + "").ToString().ToLower().Replace("(e)", ""), CultureInfo.InvariantCulture);
            }
            else if ((thisDbfRow.Cells[BorderColumn] + "").ToString().ToLower().Contains("p"))
            {
                fieldPoint.borderGenerationPaused = true;
                fieldPoint.borderOffsetAsDefinedByDriverInField__feet = System.Convert.ToDouble((thisDbfRow.Cells[BorderColumn] + "").ToString().ToLower().Replace("(p)", ""), CultureInfo.InvariantCulture);
            }
            else
            {
                // Plain numeric text such as "20" is stored as 20 feet, with none of the three
                // marker flags set.
                fieldPoint.borderOffsetAsDefinedByDriverInField__feet = System.Convert.ToDouble(thisDbfRow.Cells[BorderColumn] + "", CultureInfo.InvariantCulture);
            }

            // When the flag is false the override field is not touched and keeps the point's
            // initial value. The plot code treats NaN or double.MinValue in that field as no
            // override.
            if (ConfirmBorderOverrideCheckbox == true)
            {
                fieldPoint.borderOffsetOverridden__feet = NewBorderOffset__feet;
            }

            fieldPoint.trackingAngle = double.Parse(thisDbfRow.Cells[TrackingAngleColumn] + "", CultureInfo.InvariantCulture);

            masterPoints.Add(fieldPoint);
        }

        // The count returned equals masterPoints.Count, because each row adds exactly one point
        // and any parse failure throws rather than skipping the row.
        return currentShapeFile.CR_DBF.Rows.Count;
    }
}
