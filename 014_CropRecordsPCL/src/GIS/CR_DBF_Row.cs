/*
 * Holds one dBASE data record: a deletion flag and one cell per column. LoadFromBytes walks the
 * columns in order, cutting out each field by its FieldLength and turning Number and Character
 * fields into text cells. SaveToBytes walks the same column list and writes the cells back at the
 * same offsets, so Cells must keep the same order and count as Columns.
 */
namespace CropRecordsPCL.GIS
{
    public class CR_DBF_Row
    {

        /// <summary>
        /// Starts empty for each row; LoadFromBytes appends to it, so loading twice into one row
        /// leaves both sets of cells.
        /// </summary>
        List<CR_DBF_Cell> _cells = new List<CR_DBF_Cell>();

        /// <summary>
        /// startposition is the deletion byte and fields follow from startposition + 1, e.g.
        /// lengths 5 and 8 at 100 put the first field at 101–105 and the second at 106–113.
        /// </summary>
        public void LoadFromBytes(ref byte[] bytes, int startposition, UInt16 lengthOfEachRecord, ref List<CR_DBF_Column> Columns)
        {
            //[0] Deletion flag; See also List of .dbf record deletion flags. 
            //            Can be either 0x20 (space) – record is not deleted and 0x2A (*) – record has been marked as deleted.
            //[1-] Values of the field entries as ASCII strings and left-justified. The field lengths are read from the header record. 

            byte deleteFlag = bytes[startposition];
            // Only 0x2A counts as deleted; any other byte, 0x20 included, marks the record as
            // live.
            RecordDeleted = deleteFlag == 0x2A;
            int currentLocation = startposition + 1;

            foreach (CR_DBF_Column col in Columns)
            {
                if (col.ColumnType == CR_DBF_ColumnType.Number)
                {
                    string cellText = this.GetStringFromBytes(ref bytes, currentLocation, col.FieldLength);
                    var nextCell = new CR_DBF_Number_Cell();
                    nextCell.Value = cellText;
                    this.Cells.Add(nextCell);
                }
                else if (col.ColumnType == CR_DBF_ColumnType.Character)
                {
                    string cellText = this.GetStringFromBytes(ref bytes, currentLocation, col.FieldLength);
                    var nextCell = new CR_DBF_Character_Cell();
                    nextCell.Value = cellText;
                    this.Cells.Add(nextCell);
                }
                else
                {
                    this.Cells.Add(new CR_DBF_Unknown_Cell());
                }
                // The position moves on for every column, unhandled types included, so fields
                // after an Unknown cell still line up.
                currentLocation = currentLocation + col.FieldLength;
            }

        }

        /// <summary>
        /// Keeps every byte that is not 0x00 or a space, so padding and inner spaces are both
        /// dropped: "  12.5 " gives "12.5" and "NO TILL" gives "NOTILL".
        /// </summary>
        private string GetStringFromBytes(ref byte[] bytes, int startposition, int maxlength)
        {
            string text = "";
            for (int i = 0; i < maxlength; i++)
            {
                switch (bytes[startposition + i])
                {
                    case 0:
                        //null
                        {
                            continue;
                        }
                    case 32:
                        //space
                        {
                            continue;
                        }
                    default:
                        {
                            text = text + (char)bytes[startposition + i];
                            break;
                        }
                }
            }
            return text;
        }


        /// <summary>
        /// startposition is the record's first byte in the buffer; field offsets count from it,
        /// starting at 1 after the deletion byte.
        /// </summary>
        public void SaveToBytes(ref byte[] bytes, int startposition, ref List<CR_DBF_Column> Columns)
        {
            //[0] Deletion flag; See also List of .dbf record deletion flags. 
            //                Can be either 0x20 (space) – record is not deleted and 0x2A (*) – record has been marked as deleted.
            //[1-] Values of the field entries as ASCII strings and left-justified. The field lengths are read from the header record. 

            int cellindex = 0;
            if (RecordDeleted)
            {
                bytes[startposition] = 0x2A;
            }
            else
            {
                bytes[startposition] = 0x20;
            }
            int currentLocation = 1;
            foreach (var col in Columns)
            {

                if (col.ColumnType == CR_DBF_ColumnType.Number)
                {
                    var cell = this.Cells[cellindex];
                    // A cell whose subclass does not match its column's type is skipped, leaving
                    // that field's bytes as they were.
                    if (cell is CR_DBF_Number_Cell)
                    {
                        var ncell = (CR_DBF_Number_Cell)cell;
                        byte[] bytestoadd = GetBytesFromString(ncell.Value);
                        // At most FieldLength bytes are copied, left-justified; e.g. "12.5"
                        // becomes five bytes (with a trailing zero), all of which fit a 10-byte
                        // field, while a 3-byte field gets "12.".
                        Array.Copy(bytestoadd, 0, bytes, startposition + currentLocation, Math.Min(bytestoadd.Length, col.FieldLength));
                    }

                }
                else if (col.ColumnType == CR_DBF_ColumnType.Character)
                {
                    var cell = this.Cells[cellindex];
                    if (cell is CR_DBF_Character_Cell)
                    {
                        var ncell = (CR_DBF_Character_Cell)cell;
                        byte[] bytestoadd = GetBytesFromString(ncell.Value);
                        Array.Copy(bytestoadd, 0, bytes, startposition + currentLocation, Math.Min(bytestoadd.Length, col.FieldLength));
                    }
                }
                // cellindex and the position both advance for every column, so a column of any
                // other type still uses up its cell and its width.
                currentLocation = currentLocation + col.FieldLength;
                cellindex++;
            }

        }

        /// <summary>
        /// Turns the curly apostrophe into a straight one, then strips everything but letters,
        /// digits, comma, period, apostrophe, underscore, parentheses, space and hyphen; null
        /// becomes empty. The result is ASCII, so its UTF-8 bytes match its length, and one zero
        /// byte is added at the end, e.g. "Field #3" gives "Field 3" in eight bytes.
        /// </summary>
        private byte[] GetBytesFromString(string text)
        {
            if (text == null) { text = string.Empty; }
            text = text.Replace("’", "'");
            var rgx = new System.Text.RegularExpressions.Regex("[^a-zA-Z0-9,.'_() -]");
            text = rgx.Replace(text, "");
            byte[] textbytes = new byte[text.Length + 1];
            byte[] bytestoadd = System.Text.Encoding.UTF8.GetBytes(text);
            Array.Copy(bytestoadd, 0, textbytes, 0, bytestoadd.Length);
            return textbytes;
        }


        public bool RecordDeleted;
        public List<CR_DBF_Cell> Cells
        {
            get { return _cells; }
            set { _cells = value; }
        }


    }
}
