/*
 * Converts a 1-based column number to a spreadsheet column name; zero or a negative number gives
 * an empty string.
 */
using System;
using System.Resources;

namespace CropRecordsPCL.Helper
{
    public class ExcelHelper
    {
        static public string ExcelColumnName(int columnNumber)
        {
            //from https://stackoverflow.com/questions/181596/how-to-convert-a-column-number-e-g-127-into-an-excel-column-e-g-aa
            string columnName = "";

            while (columnNumber > 0)
            {
                // Trace for 28: (27 % 26) = 1 gives B and the number becomes 1; (0 % 26) = 0 gives
                // A and the number becomes 0; the result is AB.
                int modulo = (columnNumber - 1) % 26;
                char c = Convert.ToChar(65 + modulo);
                columnName = c + columnName;
                columnNumber = (columnNumber - modulo) / 26;
            }
            return columnName;
        }
    }
}
