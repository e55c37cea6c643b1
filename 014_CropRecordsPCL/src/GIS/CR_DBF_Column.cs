/*
 * Reads and writes one 32-byte dBASE field descriptor. CR_DBF.Load calls LoadFromBytes at offset
 * 32 + 32 × n for each descriptor, and CR_DBF.Save calls SaveToBytes at the same offsets. Only the
 * name, type letter, length and decimal count are handled, from descriptor bytes 0–10, 11, 16 and
 * 17. Type letters map to CR_DBF_ColumnType values in both directions, so a column that is read
 * and then saved keeps its letter, as long as that letter has a case.
 */
using System.Text;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.GIS
{
    public class CR_DBF_Column
    {
        /// <summary>
        /// Defaults give an UnKnown column of length zero; AppendColumn sets ColumnNumber
        /// afterwards from the column's position in the list.
        /// </summary>
        public CR_DBF_Column()
        {
            ColumnType = CR_DBF_ColumnType.UnKnown;
            FieldName = "";
            FieldLength = 0;
            DecimalCount = 0;
            ColumnNumber = 0;
        }

        /// <summary>
        /// startposition is the first byte of this descriptor in the whole file buffer, and
        /// columnNumber is stored as the column's position.
        /// </summary>
        public void LoadFromBytes(ref byte[] bytes, int startposition, int columnNumber)
        {
            string fieldName = "";
            // Reads at most 11 bytes (0–10) and stops at the first 0x00, so null padding is
            // dropped; each byte becomes the char with the same code, e.g. 'A','R','E','A',0 gives
            // "AREA".
            for (int i = 0; i <= 10; i++)
            {
                if (bytes[startposition + i] != 0x00)
                {
                    fieldName = fieldName + (char)bytes[startposition + i];
                    continue;
                }
                break;
            }
            this.FieldName = fieldName;
            // Byte 11 is the type letter; a letter with no case below leaves ColumnType as it was,
            // which is UnKnown for a newly built column.
            char columnType = Convert.ToChar(bytes[startposition + 11]);
            switch (columnType)
            {
                case 'C':
                    {
                        ColumnType = CR_DBF_ColumnType.Character;
                        break;
                    }

                case 'N':
                    {
                        ColumnType = CR_DBF_ColumnType.Number;
                        break;
                    }

                case 'L':
                    {
                        ColumnType = CR_DBF_ColumnType.Logical;
                        break;
                    }

                case 'D':
                    {
                        ColumnType = CR_DBF_ColumnType.Date;
                        break;
                    }

                case 'M':
                    {
                        ColumnType = CR_DBF_ColumnType.Memo;
                        break;
                    }

                case 'F':
                    {
                        ColumnType = CR_DBF_ColumnType.FloatingPoint;
                        break;
                    }

                case 'B':
                    {
                        ColumnType = CR_DBF_ColumnType.Binary;
                        break;
                    }

                case 'G':
                    {
                        ColumnType = CR_DBF_ColumnType.General;
                        break;
                    }

                case 'P':
                    {
                        ColumnType = CR_DBF_ColumnType.Picture;
                        break;
                    }

                case 'Y':
                    {
                        ColumnType = CR_DBF_ColumnType.Currency;
                        break;
                    }

                case 'T':
                    {
                        ColumnType = CR_DBF_ColumnType.DateTime;
                        break;
                    }

                case 'I':
                    {
                        ColumnType = CR_DBF_ColumnType.Integer;
                        break;
                    }

                case 'V':
                    {
                        ColumnType = CR_DBF_ColumnType.VariField;
                        break;
                    }

                case '@':
                    {
                        ColumnType = CR_DBF_ColumnType.TimeStamp;
                        break;
                    }

                case 'O':
                    {
                        ColumnType = CR_DBF_ColumnType.Double;
                        break;
                    }
            }
            // Only single bytes are read, so FieldLength and DecimalCount range 0–255 here. The
            // field offset in bytes 12–15 is not read, because CR_DBF_Row finds each field by
            // adding up the lengths of the columns before it.
            FieldLength = bytes[startposition + 16];
            DecimalCount = bytes[startposition + 17];
            ColumnNumber = columnNumber;
        }

        /// <summary>
        /// Writes into a buffer that CR_DBF.Save has already sized; descriptor bytes not written
        /// here keep the value they had, which is zero in that newly allocated array.
        /// </summary>
        public void SaveToBytes(ref byte[] bytes, int startposition, int columnNumber)
        {
            // The name is cut to its first 10 UTF-8 bytes and padded with zeros, e.g. "Yield"
            // gives Y,i,e,l,d followed by five 0x00 bytes.
            byte[] nameBytes = Encoding.UTF8.GetBytes(FieldName);
            for (int i = 0; i < 10; i++)
            {
                if (nameBytes.Length > i) { bytes[startposition + i] = nameBytes[i]; } else { bytes[startposition + i] = 0; }
            }

            // '0' stays as the type byte for UnKnown and for any value with no case below.
            char columnType = '0';
            switch (ColumnType)
            {
                case CR_DBF_ColumnType.Character:
                    {
                        columnType = 'C';
                        break;
                    }

                case CR_DBF_ColumnType.Number:
                    {
                        columnType = 'N';
                        break;
                    }

                case CR_DBF_ColumnType.Logical:
                    {
                        columnType = 'L';
                        break;
                    }

                case CR_DBF_ColumnType.Date:
                    {
                        columnType = 'D';
                        break;
                    }

                case CR_DBF_ColumnType.Memo:
                    {
                        columnType = 'M';
                        break;
                    }

                case CR_DBF_ColumnType.FloatingPoint:
                    {
                        columnType = 'F';
                        break;
                    }

                case CR_DBF_ColumnType.Binary:
                    {
                        columnType = 'B';
                        break;
                    }

                case CR_DBF_ColumnType.General:
                    {
                        columnType = 'G';
                        break;
                    }

                case CR_DBF_ColumnType.Picture:
                    {
                        columnType = 'P';
                        break;
                    }

                case CR_DBF_ColumnType.Currency:
                    {
                        columnType = 'Y';
                        break;
                    }

                case CR_DBF_ColumnType.DateTime:
                    {
                        columnType = 'T';
                        break;
                    }

                case CR_DBF_ColumnType.Integer:
                    {
                        columnType = 'I';
                        break;
                    }

                case CR_DBF_ColumnType.VariField:
                    {
                        columnType = 'V';
                        break;
                    }

                case CR_DBF_ColumnType.TimeStamp:
                    {
                        columnType = '@';
                        break;
                    }

                case CR_DBF_ColumnType.Double:
                    {
                        columnType = 'O';
                        break;
                    }
            }
            bytes[startposition + 11] = Encoding.ASCII.GetBytes(new char[] { columnType })[0];
            // Only the low byte of each value is kept, so a FieldLength of 300 is written as 44
            // (300 − 256).
            bytes[startposition + 16] = BitConverter.GetBytes(FieldLength)[0];
            bytes[startposition + 17] = BitConverter.GetBytes(DecimalCount)[0];
        }

        /// <summary>
        /// Decides which cell subclass CR_DBF_Row creates on load and whether the field's cell is
        /// written on save.
        /// </summary>
        public CR_DBF_ColumnType ColumnType { get; set; }
        public string FieldName { get; set; }
        /// <summary>
        /// Width of this field in every record; CR_DBF.Save sets the record length to 1 plus the
        /// sum of these, and rows step through a record by them.
        /// </summary>
        public UInt16 FieldLength { get; set; }
        public int ColumnNumber { get; set; }
        public UInt16 DecimalCount { get; set; }
    }

}
