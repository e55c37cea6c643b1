/*
 * Ways a price list discount date can be given; names and values match ProductPriceDateTypeEnum
 * one for one.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System.Data.Common;
using System.IO.Pipes;
using System.Resources;
using static SkiaSharp.SKImageFilter;

namespace CropRecordsClientDB
{
    public enum PriceListDiscountDateTypeEnum
    {
        NoStartDate = 0,
        Date = 1,
        SpringFertilizer = 2,
        FallFertilizer = 3, 
        NoEndDate = 4
    }
}
