using Amazon.S3;

namespace CropRecordsPCL.S3
{
    /// <summary>
    /// An S3 client made from a set of session credentials.
    /// </summary>
    public interface ICRS3Client
    {
        IAmazonS3 AmazonS3Client { get; }
    }

    public class CRS3Client : ICRS3Client
    {
        public IAmazonS3 AmazonS3Client { get; }

        public CRS3Client(IAmazonS3 amazonS3Client)
        {
            AmazonS3Client = amazonS3Client;
        }
    }
}
