/*
 * Serves as the base class for one CSV column layout: subclasses supply the expected columns and
 * map parsed lines to tissue tests. ValidateImportCSVFile compares each expected column name with
 * the header cell at that column's position. ImportCSVFile validates again, then splits each
 * non-empty data line on commas outside quotes. It keys each line's cells by column name and
 * passes all lines to MapRawDataToTissueTests. The column list is built on first use and cached
 * for the object's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Text.RegularExpressions;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
    public abstract class TissueTestRawImport
    {
        /// <summary>
        /// Cache filled by the Columns getter; read it through Columns, not directly.
        /// </summary>
        protected List<TissueTestRawImportColumn> columns;
        protected DBInfo dbInfo;

      
      
        protected abstract List<TissueTestRawImportColumn> InitializeColumns();
        public abstract List<TissueTestImportResult> MapRawDataToTissueTests(List<Dictionary<string, string>> tissueTestLines, Guid farmContactID, string importFilePath, string importFileName);

        public TissueTestRawImport(DBInfo dbInfo)
        {
            this.dbInfo = dbInfo;
        }
   
        /// <summary>
        /// Calls InitializeColumns only once per object.
        /// </summary>
        private List<TissueTestRawImportColumn> Columns
        {
            get
            {
                if (columns == null)
                {
                    columns = InitializeColumns();
                }
                return columns;
            }
        }

        public TissueTestRawImportValidationResult ValidateImportCSVFile(string csvData)
        {
            TissueTestRawImportValidationResult tissueTestRawImportValidationResult = new TissueTestRawImportValidationResult();

            // Splits on CRLF, CR or LF; CRLF comes first in the pattern, so it counts as one
            // break.
            string[] Lines = Regex.Split(csvData, "\r\n|\r|\n");
            if (Lines.Length > 0)
            {

                if (Lines.Length > 1)
                {
                    // Counts every line after the header, including a trailing empty one:
                    // "h\r\na\r\n" splits into three parts, giving 2.
                    tissueTestRawImportValidationResult.SampleCount = Lines.Length - 1;
                }
                else
                {
                    tissueTestRawImportValidationResult.SampleCount = 0;
                }

                // The header is split on every comma without regard to quotes, unlike the data
                // lines; quote characters are removed from each cell afterwards.
                string[] header = Lines[0].Split(",".ToCharArray());
            

                List<TissueTestRawImportColumn> columns = Columns;

                // Starts as true; any single mismatching column turns it false.
                tissueTestRawImportValidationResult.Succeeded = true;
         
                foreach (TissueTestRawImportColumn column in columns)
                {
                    TissueTestImportColumn tissueTestImportColumn = new TissueTestImportColumn();
                    tissueTestImportColumn.ColumnHeadingExpected = column.ColumnName;
                    tissueTestImportColumn.ColumnNumber = column.ColumnNumber;
                    // A header too short to reach this column leaves the found heading unset, and
                    // the comparison below then decides the match.
                    if (header.Length > column.ColumnNumber)
                    {
                        tissueTestImportColumn.ColumnHeadingFound = header[column.ColumnNumber].Replace("\"", "");
                    }

                    // The comparison is exact and case-sensitive after quotes are removed, so a
                    // header cell "\"N\"" matches an expected name N.
                    if (string.Compare(tissueTestImportColumn.ColumnHeadingExpected, tissueTestImportColumn.ColumnHeadingFound) == 0)
                    {
                        tissueTestImportColumn.ColumnHeadingsMatch = true;
                    }
                    else
                    {
                        tissueTestImportColumn.ColumnHeadingsMatch = false;
                        tissueTestRawImportValidationResult.Succeeded = false;
                    }

                    tissueTestRawImportValidationResult.Columns.Add(tissueTestImportColumn);

                }
            }
            return tissueTestRawImportValidationResult;
        }

        public TissueTestRawImportResult ImportCSVFile(string csvData, Guid farmContactID, string importFilePath, string importFileName)
        {
            TissueTestRawImportResult result = new TissueTestRawImportResult();

            List<TissueTestRawImportColumn> columns = Columns;

            List<Dictionary<string, string>> allLines = new List<Dictionary<string, string>>();

            // On a failed validation nothing is parsed, and the result still has Success true with
            // both lists left null.
            if (ValidateImportCSVFile(csvData).Succeeded)
            {
                string[] Lines = Regex.Split(csvData, "\r\n|\r|\n");
                if (Lines.Length > 1)
                {
                    // Starts at 1 to skip the header line.
                    for (int lineNumber = 1; lineNumber < Lines.Length; lineNumber++)
                    {

                        //If length is 0, skip empty row
                        if (Lines[lineNumber].Length > 0)
                        {
                            // Splits on commas followed by an even number of quote characters up
                            // to the end of the line, so a,"b,c",d yields a, "b,c" and d.
                            string[] cellData = Regex.Split(Lines[lineNumber], ",(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))");
                            Dictionary<String, string> lineDictionary = new Dictionary<string, string>();
                            foreach (TissueTestRawImportColumn column in columns)
                            {
                                string cellValue = "";
                                // A line too short for a column gives that column an empty string.
                                if (cellData.Length > column.ColumnNumber)
                                {
                                    cellValue = cellData[column.ColumnNumber].Replace("\"", "");
                                }

                                // If two columns share a name, the first one's value is kept.
                                if (!lineDictionary.ContainsKey(column.ColumnName))
                                {
                                    lineDictionary.Add(column.ColumnName, cellValue);
                                }

                            }

                            allLines.Add(lineDictionary);

                        }
                    }
                }

                result.RawImportLines = allLines;

                result.ImportedTissueTests = MapRawDataToTissueTests(allLines, farmContactID, importFilePath, importFileName);
            }

            result.Success = true;
            return result;

        }

        /// <summary>
        /// Returns an empty string for a missing key instead of throwing.
        /// </summary>
        protected string GetDictValue(string Key, Dictionary<string, string> dictionary)
        {
            string value = "";
            if (dictionary.ContainsKey(Key))
            {
                value = dictionary[Key];
            }
            return value;
        }

      
    }
}
