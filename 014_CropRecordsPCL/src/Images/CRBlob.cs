/*
 * Holds a blob's number and pixel count; sorting a list of them puts larger blobs first.
 */
using System;


namespace CropRecordsPCL.Images
{
    public class CRBlob : IComparable<CRBlob>
    {
        public int BlobNumber;
        public int BlobSize;
        public bool Processed;

        public CRBlob() { }

        public CRBlob(int blobNumber, int blobSize)
        {
            this.BlobNumber = blobNumber;
            this.BlobSize = blobSize;
            this.Processed = false;
        }

        int IComparable<CRBlob>.CompareTo(CRBlob other)
        {
            // The arguments are swapped, so a blob of size 50 sorts before one of size 10.
            return other.BlobSize.CompareTo(this.BlobSize);
        }
    }
}
