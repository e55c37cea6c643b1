/*
 * Reads and writes a single two-dimensional point record: X and Y follow a four-byte shape type.
 * Writing also widens the GPS bounding box held by the ShapeFile being written.
 */
using System;
using System.Text;

namespace CropRecordsPCL.GIS
{
    public class PointRecord : ShapeFileRecord
    {
        public double X { get; set; }
        public double Y { get; set; }
        public Double Z { get; set; }

        public override ShapeType ShapeType { get { return ShapeType.Point; } }
        public override string ShapeTypeDescription { get { return "Point"; } }
        public override int Size { get { return 14; } }


        protected override bool SetRecordContentsBytes(ref byte[] Bytes, int CurrentIndex)
        {
            // Offset 4 skips the four-byte shape type, and X and Y are then consecutive eight-byte
            // doubles. Z is not read.
            X = BitConverter.ToDouble(Bytes, CurrentIndex + 4);
            Y = BitConverter.ToDouble(Bytes, CurrentIndex + 12);
            return true;
        }

        protected override void GetRecordContentsBytes(ref byte[] bytes, int currentIndex, ShapeFile shapeFile)
        {
            Array.Copy(BitConverter.GetBytes((int)ShapeType.Point), 0, bytes, currentIndex, 4);
            Array.Copy(BitConverter.GetBytes((double)X), 0, bytes, currentIndex + 4, 8);
            Array.Copy(BitConverter.GetBytes((double)Y), 0, bytes, currentIndex + 12, 8);

            // Each written point can only enlarge the file-wide extent, so the ShapeFile bounds
            // need starting values before the first record is written.
            if (X > shapeFile.XmaxGPS)
                shapeFile.XmaxGPS = X;
            
            if (X < shapeFile.XminGPS)
                shapeFile.XminGPS = X;

            if (Y > shapeFile.YmaxGPS)
                shapeFile.YmaxGPS = Y;
            if (Y < shapeFile.YminGPS)
                shapeFile.YminGPS = Y;
        }

        public PointRecord()
        {
            ContentLength = 10; // content length = 10 words (ie. 2 x 10 = 20 bytes) (4 for type + 8 for X + 8 for Y)
        }
    }
}
