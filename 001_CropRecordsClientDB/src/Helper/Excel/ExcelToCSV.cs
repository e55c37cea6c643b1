/*
 * Turns the first worksheet of an .xls or .xlsx workbook into comma-separated text and reads CSV
 * content back as a string. LoadCSVFile is the entry point: it converts a workbook to a .csv file
 * beside it through SaveAsCsv and then reads that file, while a .csv path is read directly.
 */
using ExcelDataReader;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace CropRecordsClientDB.Helper.Excel
{
    public static class ExcelToCSV
    {
        /// <summary>
        /// ExcelDataReader needs the code-page encodings registered before it can read legacy
        /// binary .xls files, and the static constructor runs this once before either method is
        /// used.
        /// </summary>
        static ExcelToCSV()
        {
            // Add the following line to initialise the encoding provider
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// Saves Excel file as a CSV file.
        /// </summary>
        public static bool SaveAsCsv(string excelFilePath, string destinationCsvFilePath)
        {
            // Create file stream.

            using(FileStream fileStream = new FileStream(excelFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // Create new excel reader depending on file type.
                IExcelDataReader? excelReader =  null;

                if(excelFilePath.EndsWith(".xls", StringComparison.OrdinalIgnoreCase))
                {
                    excelReader = ExcelDataReader.ExcelReaderFactory.CreateBinaryReader(fileStream);
                }
                else if(excelFilePath.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase))
                {
                    excelReader = ExcelDataReader.ExcelReaderFactory.CreateOpenXmlReader(fileStream);
                }

                // Any other extension leaves the reader null, so the method reports failure
                // without reading anything.
                if(excelReader == null)
                {
                    return false;
                }
                DataSet result = excelReader.AsDataSet(new ExcelDataSetConfiguration()
                {
                    ConfigureDataTable = (tableReader) => new ExcelDataTableConfiguration()
                    {
                        UseHeaderRow = false
                    }
                });

                string csvFile = string.Empty;

                // Only the first sheet is converted, and because UseHeaderRow is false the first
                // spreadsheet row is written as ordinary data.
                int noOfRows = result.Tables[0].Rows.Count;

                int row = 0;

                while(row < noOfRows)
                {
                    List<string> rowList = new List<string>();

                    int noOfColumns = result.Tables[0].Columns.Count;

                    for(int column = 0;column < noOfColumns;column++)
                    {
                        string columnValue = result.Tables[0].Rows[row][column].ToString();

                        // Take out line breaks.
                        columnValue = Regex.Replace(columnValue, @"\r\n?|\n", string.Empty);

                        // Quoting applies only when a comma is present: a cell 5,"x" becomes
                        // "5,""x""", while a cell with quotes but no comma is written as it
                        // stands.
                        if(columnValue.Contains(","))
                        {
                            // Wrap double quotes around string to stop it looking like new cell.
                            columnValue = $"\"{columnValue.Replace("\"", "\"\"")}\"";
                        }

                        rowList.Add(columnValue);
                    }

                    row++;

                    // Every row ends with a single \n, the last one included, so a three-row sheet
                    // yields three newline-terminated lines.
                    csvFile += string.Join(",", rowList) + "\n";
                }

                // Passing false overwrites any existing file at the destination instead of
                // appending to it.
                StreamWriter streamWriter = new StreamWriter(destinationCsvFilePath, false);
                streamWriter.Write(csvFile);
                streamWriter.Close();

                return true;
            }
        }

        public static string LoadCSVFile(string filePath)
        {
            string result = "";

            if(File.Exists(filePath))
            {
                bool success = false;
                string finalFilePath = "";

                string fileExtension = Path.GetExtension(filePath).ToLower();

                if(fileExtension == ".xls" || fileExtension == ".xlsx")
                {
                    // Convert excel file.
                    try
                    {
                        // The CSV goes next to the workbook with the same base name, so yield.xlsx
                        // becomes yield.csv in the same folder and replaces any earlier file of
                        // that name.
                        finalFilePath = Path.ChangeExtension(filePath, ".csv");

                        SaveAsCsv(filePath, finalFilePath);

                        success = true;
                    }
                    catch(Exception e)
                    {
                        // A failed conversion leaves success false, so the method returns an empty
                        // string instead of throwing.
                        success = false;
                    }
                }
                else if(fileExtension == ".csv")
                {
                    finalFilePath = filePath;
                    success = true;
                }

                if(success)
                {
                    using(Stream streamReader = new FileStream(finalFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        using(StreamReader streamReader2 = new StreamReader(streamReader))
                        {
                            result = streamReader2.ReadToEnd();
                        }
                    }
                }
            }

            // An empty string also comes back for a missing file, an unsupported extension or a
            // failed conversion, not only for an empty file.
            return result;
        }
    }
}
