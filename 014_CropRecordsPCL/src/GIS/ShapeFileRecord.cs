/*
 * Reads and writes the common 8-byte header of one shapefile record: a record number, then a
 * content length, each a 4-byte integer passed through swapEndianness to go between the big-endian
 * file form and BitConverter's form. The bytes after the header go to the virtual content hooks,
 * which do nothing here and are left for subclasses to fill in.
 */
using System;
using System.Linq;

namespace CropRecordsPCL.GIS
{
    public abstract class ShapeFileRecord
    {
        public abstract ShapeType ShapeType { get; }
        public abstract string ShapeTypeDescription { get; }
        public int ContentLength { get; set; }
        /// <summary>
        /// Does nothing by default, and GetBytes never calls it, so ContentLength is written
        /// exactly as it is stored.
        /// </summary>
        public virtual void RefreshContentLength() { }

        public int RecordNumber { get; set; }

        /// <summary>
        /// Read from big endian byte array into this class.
        /// </summary>
        /// <param name="Bytes">Array of bytes in big endian format.</param>
        public bool SetBytes(ref byte[] Bytes, int CurrentIndex)
        {
            var tempVal = BitConverter.ToInt32(Bytes, CurrentIndex);
            RecordNumber = ShapeFileUtilityFunctions.swapEndianness(tempVal);
            tempVal = BitConverter.ToInt32(Bytes, CurrentIndex + 4);
            ContentLength = ShapeFileUtilityFunctions.swapEndianness(tempVal);

            // Record contents begin 8 bytes past the header start; the hook's return value is
            // ignored, and SetBytes always returns true.
            SetRecordContentsBytes(ref Bytes, CurrentIndex + 8);

            return true;
        }
        protected virtual bool SetRecordContentsBytes(ref byte[] Bytes, int CurrentIndex) { return true; }

        /// <summary>
        /// Size is left to each subclass.
        /// </summary>
        public abstract int Size { get; }

        /// <summary>
        /// Writes out big-endian bytes of the record.
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="startIndex"></param>
        /// <param name="shapeFile"></param>
        public void GetBytes(ref byte[] bytes, int startIndex, ShapeFile shapeFile)
        {
            // The record number comes first and the content length second, matching the order
            // SetBytes reads them.
            Array.Copy(BitConverter.GetBytes(ShapeFileUtilityFunctions.swapEndianness(RecordNumber)), 0, bytes, startIndex, 4);
            Array.Copy(BitConverter.GetBytes(ShapeFileUtilityFunctions.swapEndianness(ContentLength)), 0, bytes, startIndex + 4, 4);
            GetRecordContentsBytes(ref bytes, startIndex + 8, shapeFile);
        }

        protected virtual void GetRecordContentsBytes(ref byte[] bytes, int currentIndex, ShapeFile shapeFile) { }
    }
}
