using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.GIS.ElnoRex
{
    /// <summary>
    /// Builds a point shapefile with matching .shx and .dbf files from a CSV that has a header row.
    /// </summary>
    class ShapeFileBuilderPoints
    {
        private string[] headers;
        private ShapeFile shp;
        private CR_DBF dbf;

        public ShapeFileBuilderPoints()
        {
            shp = new ShapeFile{ ShapeType = ShapeType.Point };
            dbf = new CR_DBF();
        }

        /// <summary>
        /// Reads the whole stream into memory, then writes all three files once at the end.
        /// </summary>
        public void ConvertCSVToShapeFile(System.IO.StreamReader reader, string shapeFilePath)
        {
            string line;
            long counter = 0;
            /// File is parsed row by row
            while ((line = reader.ReadLine()) != null)
            {
                if (counter == 0)
                {
                    /// first row is header
                    ProcessCSVHeaders(line);
                }
                else
                {
                    /// Every other line is process on its own
                    /// Since each row of csv equals a shape file point
                    /// It is appropriate to save one point at a time.
                    ProcessCSVRow(line);
                }
                counter++;
            }
            SaveToFile(shapeFilePath);
        }


        private bool ProcessCSVHeaders(string line)
        {
            headers = line.Split(',');
            /// Shape Files require column types be defined. (text, decimal, date)
            for(int i = 0; i < headers.Length; i++)
            {
                // Only a column named exactly "TimeStamp" becomes a date column. Every other
                // column is numeric.
                var colName = headers[i];
                /// I really dont know what to do about text fields. None have appeared in csv format and seemingly dont exist within the shapefile specs.
                if (colName == "there_are_no_text_fields_but_if_there_was_it_would_be_here")
                {
                    AddTextColumn(i, colName);
                }
                else if (colName == "TimeStamp")
                {
                    AddDateColumn(i, colName);
                }
                else
                {
                    AddDoubleColumn(i, colName);
                }
            }
            return true;
        }

        /// Add text columns
        public void AddTextColumn(int columnNumber, string fieldName)
        {
            CR_DBF_Column column = new CR_DBF_Column { 
                ColumnType = CR_DBF_ColumnType.Character,
                FieldLength = 64,
                DecimalCount = 0,
                ColumnNumber = columnNumber,
                FieldName = fieldName
            };
            dbf.Columns.Add(column);
        }
        /// Add date columns
        public void AddDateColumn(int columnNumber, string fieldName)
        {
            // Dates are stored as 37-character text, not as a dBase date type.
            CR_DBF_Column column = new CR_DBF_Column
            {
                ColumnType = CR_DBF_ColumnType.Character,
                FieldLength = 37,
                DecimalCount = 0,
                ColumnNumber = columnNumber,
                FieldName = fieldName
            };
            dbf.Columns.Add(column);
        }
        /// Add decimal columns
        public void AddDoubleColumn(int columnNumber, string fieldName)
        {
            // Numbers are 20 wide with 8 decimals, for example "-123.45678901".
            CR_DBF_Column column = new CR_DBF_Column
            {
                ColumnType = CR_DBF_ColumnType.Number,
                FieldLength = 20,
                DecimalCount = 8,
                ColumnNumber = columnNumber,
                FieldName = fieldName
            };
            dbf.Columns.Add(column);
        }

        /// Add one row of data
        private void ProcessCSVRow(string line)
        {
            /// Don't forget this issue: Swats have parentheses with a comma for decimal separator such as "(1,234)"
            string[] values = System.Text.RegularExpressions.Regex.Split(line, ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)");
            AddColumnValues(values.ToList());
        }
        public void AddColumnValues(List<string> columnValues)
        {
            PointRecord point = new PointRecord();
            CR_DBF_Row dbfRow = new CR_DBF_Row();
            // Each value looks up its column by index, so a row with more values than the header
            // throws.
            for(int i = 0; i < columnValues.Count; i++)
            {
                var theField = columnValues[i];
                if (dbf.Columns[i].ColumnType == CR_DBF_ColumnType.Number)
                {
                    CR_DBF_Number_Cell dbfCell = new CR_DBF_Number_Cell();
                    dbfCell.Value = theField;
                    dbfRow.Cells.Add(dbfCell);
                    /// Set point value
                    if(i == 1)
                    {
                        /// Latitude
                        point.Y = double.Parse(theField.Trim('"'));
                    }
                    else if(i == 2)
                    {
                        /// Longitude
                        point.X = double.Parse(theField.Trim('"'));
                    }
                }
                else
                {
                    CR_DBF_Character_Cell dbfCell = new CR_DBF_Character_Cell();
                    dbfCell.Value = theField;
                    dbfRow.Cells.Add(dbfCell); 
                }
            }
            // Shape records and DBF rows are added in pairs, so the same index refers to the same
            // reading in both files.
            shp.Records.Add(point);
            dbf.Rows.Add(dbfRow);
        }
        public void SaveToFile(string path)
        {
            // The companion files share the .shp base name, which shapefile readers need.
            string shxPath = System.IO.Path.ChangeExtension(path, ".shx");
            string dbfPath = System.IO.Path.ChangeExtension(path, ".dbf");
            /// Just in case folders dont exist, better to create them then loose everything at the last second
            FilePaths_Helper.MakeFoldersIfTheyDontExist(shxPath);

            /// Shape file bytes and shape index files
            var result = shp.GetBytes();
            System.IO.File.WriteAllBytes(path, result.shpbytes);
            System.IO.File.WriteAllBytes(shxPath, result.shxbytes);
            /// DBF (Attribute) Files
            var dbfBytes = dbf.Save();
            System.IO.File.WriteAllBytes(dbfPath, dbfBytes);
        }
    }
}
