/*
 * Holds one field's row of the living report and orders fields by name the way people read
 * numbered names. CompareTo walks both names in alternating runs of digits and non-digits. Digit
 * runs are compared as integers and the other runs as text. LoadFromDataRow fills the object from
 * a DataRow whose column names may be prefixed, and ClearObject resets it for reuse.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CropRecordsPCL.Models.Reports.LivingReports
{
    public class LivingReportField : IComparable<LivingReportField>
    {
        public Guid FarmID { get; set; } = Guid.Empty;
        public string FarmName { get; set; }

        public Guid FieldID { get; set; } = Guid.Empty;
        public string FieldName { get; set; } = String.Empty;
        public string AcresUnit { get; set; } = String.Empty;
        public bool IsActive { get; set; }
        /// <summary>
        /// Starts as an empty list; LoadFromDataRow replaces it with a new list, and ClearObject
        /// empties it in place.
        /// </summary>
        public List<String> FieldOwners { get; set; } = new List<string>();

        public double GPSArea { get; set; }
        /// <summary>
        /// Null when the row has no last-mapped date.
        /// </summary>
        public DateTime? LastMapped { get; set; }

        #region Field Annual
        public double SpringSwatMapArea { get; set; }
        public double SpringNonBilledArea { get; set; }
        public double SpringDemoArea { get; set; }
        public double FallSwatMapArea { get; set; }
        public double FallNonBilledArea { get; set; }
        public double FallDemoArea { get; set; }
        public double AnnualSwatArea { get; set; }
        public bool HasAnnualAcres { get; set; }
        #endregion

        public double ScoutingAcres { get; set; }

        public int RXFilesMadeByBeldavio { get; set; }

        /// <summary>
        /// Derived from the two stored counts: a total of 7 with 3 made by Beldavio gives 4.
        /// </summary>
        public int RXFilesMadeByPartner => RXFilesTotal - RXFilesMadeByBeldavio;

        public int RXFilesTotal { get; set; }

        public String SoilTestPackage { get; set; }
        public bool SoilTestCompleted { get; set; }

        #region Production
        public double ElnoRexArea { get; set; }
        public double YppArea { get; set; }
        #endregion

        /// <summary>
        /// Names are compared one run at a time, and the first differing run decides. A digit run
        /// of 9 therefore ranks below one of 10, where character order would put "9" after "1".
        /// </summary>
        public int CompareTo(LivingReportField other)
        {
            // A null name on either side makes the pair compare as equal, whatever the other name
            // is.
            if (this.FieldName == null)
                return 0;
            if (other.FieldName == null)
                return 0;

            int length = this.FieldName.Length;
            int otherLength = other.FieldName.Length;

            int index = 0;
            int otherIndex = 0;

            // Each pass consumes one run from each name; the loop stops as soon as either name is
            // used up.
            while (index < length && otherIndex < otherLength)
            {
                // Extract either number or word from both FieldName and other.FieldName
                char currentChar = this.FieldName[index];
                char otherChar = other.FieldName[otherIndex];

                // Build sequence of the same type (number or word)
                char[] currentBuffer = new char[length];
                int currentResultLength = 0;

                char[] otherBuffer = new char[otherLength];
                int otherResultLength = 0;

                do
                {
                    currentBuffer[currentResultLength++] = currentChar;
                    index++;
                    if (index >= length) break;
                    currentChar = this.FieldName[index];
                } while (char.IsDigit(currentChar) == char.IsDigit(currentBuffer[0]));

                do
                {
                    otherBuffer[otherResultLength++] = otherChar;
                    otherIndex++;
                    if (otherIndex >= otherLength) break;
                    otherChar = other.FieldName[otherIndex];
                } while (char.IsDigit(otherChar) == char.IsDigit(otherBuffer[0]));

                // Create comparable strings from extracted sequences
                string current = new string(currentBuffer);
                string otherStr = new string(otherBuffer);

                // Compare numbers or words
                int res;
                // Numeric comparison happens only when both runs are digits; a digit run against a
                // text run falls back to the culture-sensitive string.Compare.
                if (char.IsDigit(currentBuffer[0]) && char.IsDigit(otherBuffer[0]))
                {
                    // A digit run too large for int makes int.Parse throw OverflowException.
                    int value = int.Parse(current);
                    int otherValue = int.Parse(otherStr);
                    res = value.CompareTo(otherValue);
                }
                else
                {
                    res = string.Compare(current, otherStr);
                }

                // The first run that differs decides the order.
                if (res != 0) return res;
            }

            // When every compared run matched, length decides: names of length 2 and 3 give -1, so
            // the shorter one sorts first.
            return length - otherLength;
        }
    }
    public static class LivingReportField_Manager
    {
        /// <summary>
        /// Each column name is the prefix plus a fixed name; a null prefix leaves the name
        /// unchanged.
        /// </summary>
        public static void LoadFromDataRow(this LivingReportField field, DataRow dr1, String prefix = null)
        {
            field.FarmID = (Guid)dr1[prefix + "farmid"];
            field.FarmName = (String)dr1[prefix + "farmname"];
            field.FieldID = (Guid)dr1[prefix + "fieldid"];
            field.FieldName = (String)dr1[prefix + "fieldname"];
            field.AcresUnit = (String)dr1[prefix + "acresunit"];
            // Columns without a DBNull test need the exact stored type; a DBNull there throws
            // InvalidCastException.
            field.IsActive = (bool)dr1[prefix + "active"];
            field.GPSArea = dr1[prefix + "gpsacres"] is DBNull ? 0 : (double)dr1[prefix + "gpsacres"];
            // The default for DateTime? is null, so a missing date leaves LastMapped null rather
            // than DateTime.MinValue.
            field.LastMapped = dr1[prefix + "lastmapped"] is DBNull ? default : (DateTime?)dr1[prefix + "lastmapped"];

            field.SpringSwatMapArea = dr1[prefix + "springswatacres"] is DBNull ? 0 : (double)dr1[prefix + "springswatacres"];
            field.SpringNonBilledArea = dr1[prefix + "springnonbilledacres"] is DBNull ? 0 : (double)dr1[prefix + "springnonbilledacres"];
            field.SpringDemoArea = dr1[prefix + "springdemoacres"] is DBNull ? 0 : (double)dr1[prefix + "springdemoacres"];

            field.FallSwatMapArea = dr1[prefix + "fallswatacres"] is DBNull ? 0 : (double)dr1[prefix + "fallswatacres"];
            field.FallNonBilledArea = dr1[prefix + "fallnonbilledacres"] is DBNull ? 0 : (double)dr1[prefix + "fallnonbilledacres"];
            field.FallDemoArea = dr1[prefix + "falldemoacres"] is DBNull ? 0 : (double)dr1[prefix + "falldemoacres"];

            field.AnnualSwatArea = dr1[prefix + "annualswatacres"] is DBNull ? 0 : (double)dr1[prefix + "annualswatacres"];
            // This column is read with the prefix, like the other columns.
            field.HasAnnualAcres = (int)dr1[prefix + "annualacrescount"] > 0;

            field.RXFilesMadeByBeldavio = dr1[prefix + "rxfilesmadebybeldavio"] is DBNull ? 0 : (int)dr1[prefix + "rxfilesmadebybeldavio"];
            field.RXFilesTotal = dr1[prefix + "rxfilestotal"] is DBNull ? 0 : (int)dr1[prefix + "rxfilestotal"];

            field.SoilTestPackage = (String)dr1[prefix + "soiltestpackage"];
            // Required bool column; DBNull here throws.
            field.SoilTestCompleted = (bool)dr1[prefix + "soiltestcompleted"];

            // Owners are replaced only when the column has a value; otherwise the existing list
            // stays as it was.
            if (dr1[prefix + "fieldowners"] is not DBNull)
            {
                // Split on commas without trimming, so "A, B" yields "A" and " B".
                var owners = ((String)dr1[prefix + "fieldowners"]).Split(',');
                field.FieldOwners = owners.ToList();
            }
            var farmName = (String)dr1[prefix + "farmname"];
        }

        public static void ClearObject(this LivingReportField field)
        {
            field.FarmID = Guid.Empty;
            field.FieldID = Guid.Empty;
            field.FieldName = String.Empty;
            field.AcresUnit = String.Empty;
            // Cleared in place, so anyone holding this same list sees it empty too.
            field.FieldOwners.Clear();
            field.IsActive = false;
            field.GPSArea = 0;

            field.SpringSwatMapArea = 0;
            field.SpringNonBilledArea = 0;
            field.SpringDemoArea = 0;

            field.FallSwatMapArea = 0;
            field.FallNonBilledArea = 0;
            field.FallDemoArea = 0;

            field.AnnualSwatArea = 0;
            field.ScoutingAcres = 0;

            field.RXFilesMadeByBeldavio = 0;
            field.RXFilesTotal = 0;

            field.SoilTestPackage = String.Empty;
            field.SoilTestCompleted = false;

            field.ElnoRexArea = 0;
            field.YppArea = 0;
        }
    }
}
