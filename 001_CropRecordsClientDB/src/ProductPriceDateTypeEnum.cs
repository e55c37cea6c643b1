/*
 * Ways a product price date can be given; NoStartDate, at zero, is the default.
 */
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    public enum ProductPriceDateTypeEnum
    {
        NoStartDate = 0,
        Date = 1,
        SpringFertilizer = 2,
        FallFertilizer = 3,
        NoEndDate = 4

    }
}
