using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System.Reflection;

namespace CropRecordsPCL.GIS
{
    /// <summary>
    /// In-memory dBase (.dbf) table: a list of column descriptors plus rows whose cells line up
    /// with Columns by index. Only Number and Character cells carry values; other column types load
    /// as placeholder cells.
    /// </summary>
    public class CR_DBF
    {


        #region Constructors

        /// <summary>
        /// Starts empty and not loaded; Load or the AppendColumn calls fill it.
        /// </summary>
        public CR_DBF()
        {
            Columns = new List<CR_DBF_Column>();
            Rows = new List<CR_DBF_Row>();
            Loaded = false;
        }


        #endregion




        #region Public Methods

        /// <summary>
        /// Adds only the descriptor. Existing rows get no cell for it, so use this before any rows
        /// exist, or row cells and columns fall out of step.
        /// </summary>
        public void AppendColumn(CR_DBF_ColumnType type, ushort DecimalCount, ushort FieldLength, string FieldName)
        {
            CR_DBF_Column nextCol = new CR_DBF_Column();
            nextCol.ColumnType = type;
            nextCol.DecimalCount = DecimalCount;
            nextCol.FieldLength = FieldLength;
            nextCol.FieldName = FieldName;
            nextCol.ColumnNumber = Columns.Count;
            Columns.Add(nextCol);
        }

        /// <summary>
        /// Adds the descriptor and pads every existing row with a default cell so each row keeps
        /// one cell per column. Only Number columns can be added once rows exist; any other type
        /// throws on the first row, after the column is already in Columns.
        /// </summary>
        public void AppendColumn(CR_DBF_Column col)
        {
            col.ColumnNumber = this.Columns.Count;
            Columns.Add(col);

            foreach (var row in Rows)
            {
                if (col.ColumnType == CR_DBF_ColumnType.Number)
                {
                    CR_DBF_Number_Cell newNumber = new CR_DBF_Number_Cell();
                    row.Cells.Add(newNumber);
                }
                else
                {
                    throw new Exception("In adding new columns, the type " + col.ColumnType.ToString() + " wasn't handled when adding new column value space. You need to add it to the .AddColumn routine.");
                }
            }
        }

        /// <summary>
        /// Replaces all contents. Parses only version 0x03 files longer than 31 bytes. Any other
        /// version or a shorter array leaves the table empty but still marks it Loaded. Any
        /// exception resets it to empty and not loaded.
        /// </summary>
        public void Load(byte[] bytes)
        {
            Loaded = false;
            Columns = new List<CR_DBF_Column>();
            Rows = new List<CR_DBF_Row>();
            try
            {
                if (bytes.Length > 31)
                {
                    //[0]  Version number
                    if (bytes[0] == 0x03)
                    {
                        // [4-7]	Number of records in data file (stored in least-significant-byte-first order)
                        UInt32 numRecords = BitConverter.ToUInt32(bytes, 4);
                        // [8-9]  Length of Header (stored in least-significant-byte-first order) -- in bytes . 
                        UInt16 headerLength = BitConverter.ToUInt16(bytes, 8);
                        // [10-11]	Length of one data record (in bytes)

                        UInt16 lengthOfEachRecord = BitConverter.ToUInt16(bytes, 10);
                        // Zero-based index given to each descriptor in file order; row cells
                        // follow this same order.
                        int colnumber = 0;

                        int i = 32; // column descriptors start after the 32 byte file header
                        while (i < headerLength - 1)// -1 because the header ends with the 0x0D terminator
                        {
                            var nextCol = new CR_DBF_Column();
                            nextCol.LoadFromBytes(ref bytes, i, colnumber);
                            //[0–10]  Field name with a maximum of 10 characters. If less than 10, it is padded with null characters (0x00).
                            //[11]  Field type (see List of field types)
                            //[12–15]  Displacement of field in record
                            //[16]  Length of field (in bytes)
                            //[17]  Number of decimal places
                            //[18]  Field flags
                            //[19-30]  Only present in XBase7
                            //[31)   0X00
                            this.Columns.Add(nextCol);
                            // Each descriptor is 32 bytes. With 3 columns the header is 32 + 96 +
                            // 1 = 129 bytes, and the loop reads offsets 32, 64 and 96.
                            i = i + 32;
                            colnumber++;
                        }

                        int currentLocation = 0;
                        // Reads fixed-size records from the header end while a whole record still
                        // fits, so a trailing partial record or end marker is ignored. numRecords
                        // from the header is not used to bound this.
                        for (currentLocation = headerLength; currentLocation + lengthOfEachRecord <= bytes.Length; currentLocation = currentLocation + lengthOfEachRecord)
                        {
                            var nextRow = new CR_DBF_Row();
                            nextRow.LoadFromBytes(ref bytes, currentLocation, lengthOfEachRecord, ref this.Columns);

                            this.Rows.Add(nextRow);
                        }
                    }
                }

                // Reached also for unrecognised versions, so Loaded alone does not mean any
                // columns were read.
                Loaded = true;
            }
            catch (Exception)
            {
                Loaded = false;
                Columns = new List<CR_DBF_Column>();
                Rows = new List<CR_DBF_Row>();
            }
        }

        /// <summary>
        /// Writes the whole file in one call through the given IO abstraction, replacing any
        /// existing file.
        /// </summary>
        public void Save(ICRIO crio, FilePathApp dbfpath)
        {
            byte[] bytes = Save();
            crio.File.WriteAllBytes(dbfpath, bytes);
        }

        /// <summary>
        /// Builds the complete .dbf image. The header, record size and descriptors come from
        /// Columns; each row writes one cell per column in column order.
        /// </summary>
        public byte[] Save()
        {
            // [0]  Version number
            byte yymmddVersion = 0x03;
            // [1,2,3] Date of last update; in YYMMDD Format
            byte[] year = BitConverter.GetBytes(DateTime.Now.Year - 1900);
            byte[] month = BitConverter.GetBytes(DateTime.Now.Month);
            byte[] day = BitConverter.GetBytes(DateTime.Now.Day);
            // [4-7]	Number of records in data file (stored in least-significant-byte-first order)
            UInt32 numberOfRecords = 0;
            // An empty table still reports one record and reserves space for it. That record stays
            // all zero bytes, with no deletion flag.
            if (this.Rows.Count == 0)
            {
                numberOfRecords = Convert.ToUInt32(1);
            }
            else
            {
                numberOfRecords = Convert.ToUInt32(this.Rows.Count);
            }
            int colCount = this.Columns.Count;
            // [8-9]  Length of Header (stored in least-significant-byte-first order) -- in bytes . 
            //Starting offset of the data record.
            UInt16 headerLength = Convert.ToUInt16(32 + (32 * colCount) + 1);
            // [10-11]	Length of one data record (in bytes)
            UInt16 lengthOfEachRecord = 1;
            int counter = 1;
            foreach (var col in this.Columns)
            {
                // Starts at 1 for the deletion-flag byte. Columns of 10 and 8 bytes give a record
                // length of 19.
                lengthOfEachRecord += col.FieldLength;
                TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": " + ($"Column {counter} length is {col.FieldLength}."));
                counter++;
            }

            TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": " + ($"Column count = {this.Columns.Count}."));

            // One spare byte after the header and one after the records. Two columns, 19-byte
            // records and 5 rows give (97 + 1) + 95 + 1 = 194 bytes.
            int totalLength = (Convert.ToInt32(headerLength) + 1) + (Convert.ToInt32(lengthOfEachRecord) * Convert.ToInt32(numberOfRecords)) + 1;
            TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": " + ($"Total length is {totalLength} bytes."));
            byte[] data = new byte[totalLength];
            data[0] = yymmddVersion;
            // Only the low byte of each int is kept, so the year is stored as years since 1900.
            Array.Copy(year, 0, data, 1, 1);
            Array.Copy(month, 0, data, 2, 1);
            Array.Copy(day, 0, data, 3, 1);
            Array.Copy(BitConverter.GetBytes(numberOfRecords), 0, data, 4, 4);
            Array.Copy(BitConverter.GetBytes(headerLength), 0, data, 8, 2);
            Array.Copy(BitConverter.GetBytes(lengthOfEachRecord), 0, data, 10, 2);
            for (int i = 0; i < this.Columns.Count; i++)
            {
                var col = this.Columns[i];
                //The column descriptor array starts after the first 32 bytes; each column descriptor is 32 bytes in length.
                col.SaveToBytes(ref data, 32 + (32 * i), i);
                                                            //[0-10]  Field name with a maximum of 10 characters. If less than 10, it is padded with null characters (0x00).
                                                            //[11]  Field type (see List of field types)
                                                            //[12-15]  Displacement of field in record , Number
                                                            //[16]  Length of field (in bytes)
                                                            //[17]  Number of decimal places
                                                            //[18]  Field flags
                                                            //[19-30]  Only present in XBase7
                                                            //[31)   0X00
            }

            // The header ends with the 0x0D terminator right after the last column descriptor.
            data[headerLength - 1] = 0x0D;

            //  Data records start at the header length, one record after another.
            long recordCounter = 0;
            for (int i = 0; i < this.Rows.Count; i++)
            {
                var row = this.Rows[i];
                // Each row is written at a fixed offset; a cell value longer than its
                // FieldLength is cut to that length.
                row.SaveToBytes(ref data, headerLength + i * lengthOfEachRecord, ref this.Columns);
                recordCounter++;
            }

            return data;
        }

        /// <summary>
        /// Matches column names exactly, including case, and returns the sensor of the first column
        /// that matches. The first matching column decides when names from several sensors are
        /// present.
        /// </summary>
        public string TypeOfShapeFile()
        {
            foreach (var col in this.Columns)
            {
                if (col.FieldName == "EC_Shallow")
                {
                    return "EM38";
                }

                if (col.FieldName == "TSMQP05")
                {
                    return "TSM";
                }

                if (col.FieldName == "NORMSURF")
                {
                    return "VERIS";
                }

                if (col.FieldName == "BroadL_LAI" || col.FieldName == "GrassyW_LAI" || col.FieldName == "Kochia_LAI" ||
                    col.FieldName == "FutureW_LAI" || col.FieldName == "AllWeed_LAI" || col.FieldName == "Crop_LAI" ||
                    col.FieldName == "All_Plants" || col.FieldName == "All_Weeds" || col.FieldName == "NarrowLeaf" ||
                    col.FieldName == "Kochia" || col.FieldName == "BroadLeaf" || col.FieldName == "Crop" ||
                    col.FieldName == "Vegetation" || col.FieldName == "Bare_Soil" || col.FieldName == "Crop_MidSt" ||
                    col.FieldName == "Weeds_MidS" || col.FieldName == "ImageSpaci" || col.FieldName == "PlantsPerF" ||
                    col.FieldName == "PlantsPerS" || col.FieldName == "PlantsPerA" || col.FieldName == "PlantsPerL" ||
                    col.FieldName == "PlantCount" || col.FieldName == "PlantSpace")
                {
                    return "ELNOREX";
                }
            }

            // No known sensor column was found, including when the table has no columns.
            throw new ArgumentException(
                "Only EM38/TSM/VERIS shapefiles can be used at the moment. This looks like it is not one of them. It might be a GTK_IDX shapefile (which are used to calculate area of a field) that only contain the boundary shape outline, rather than points contained in the field.");
        }
        #endregion
        #region Protected Methods


        #endregion
        #region Public Properties


        /// <summary>
        /// Walks columns and rows but produces no output.
        /// </summary>
        private void PrintDebugInformation()
        {
            foreach (var col in this.Columns)
            {
            }
            foreach (var row in this.Rows)
            {

                List<string> colValues = new List<string>();
                foreach (CR_DBF_Cell col in row.Cells)
                {
                    colValues.Add(col.ToString());
                }
            }
        }


        public List<CR_DBF_Column> Columns;
        public List<CR_DBF_Row> Rows;
        /// <summary>
        /// False only after a parse failure or before any Load; see Load for what true does and
        /// does not guarantee.
        /// </summary>
        public bool Loaded
        {
            get;

            set;
        }
        #endregion
        #region Private Properties



        #endregion

    }

}
