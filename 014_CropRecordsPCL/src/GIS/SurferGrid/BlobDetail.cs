/*
 * Stores measurements for one numbered blob and finds the first entry in a list whose number
 * matches, throwing when none does.
 */
namespace CropRecordsPCL.GIS.SurferGrid{
    [Serializable]
    public class BlobDetail
    {
        /// <summary>
        /// -1 marks number, maximum elevation and area as unset; the constructor taking a blob
        /// number fills only BlobNumber, and every other field keeps its default until assigned.
        /// </summary>
        public int BlobNumber = -1;
        public double BlobMaxElevation__m = -1;
        public double BlobArea__m2 = -1;

        public int X;
        public int Y;
        public double BlobVolume__m3;
        public double MinNEWSDistanceInPixels;

        public BlobDetail() { }

        public BlobDetail(int Blob)
        {
            BlobNumber = Blob;
        }
    }

    public static class BlobDetailManager
    {
        public static BlobDetail GetBlob(List<BlobDetail> bd, int blobNumber)
        {
            foreach (var b in bd)
            {
                if (b.BlobNumber == blobNumber)
                {
                    return b;
                }
            }
            throw new Exception("Error 2837462. Didn't find blob.");
        }
    }
}
