/*
 * Clamps a requested batch size to the range 1 to 750, so 0 becomes 1 and 1000 becomes 750. Both
 * extension overloads ignore the repository and delegate to the static method.
 */
using System;

namespace CropRecordsPCL.Models.SoilSamples
{
    public static class SoilSampleRepositoryExtensions
    {
        public static int SafeBatchSize(int size)
        {
            const int maximumBatchSize = 750;
            var newSize = Math.Max(1, size);
            return Math.Min(maximumBatchSize, newSize);

        }

        public static int SafeBatchSize(this ISoilSampleRepository repo, int size)
        {
            return SafeBatchSize(size);
        }

        public static int SafeBatchSize(this ISoilSampleAsyncRepository repo, int size)
        {
            return SafeBatchSize(size);
        }
    }
}
