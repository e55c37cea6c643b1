/*
 * Maps YPP income and expense rate records to DTOs and back, and reads or writes the rates payload
 * that the record stores as a JSON string. GetRatesData and SetRatesData share one camelCase
 * serializer setup that leaves out null values, so data written by one reads back with the other.
 */
using CropRecordsPCL.Models;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace CropRecordsServerDB
{
    public static class YppIncomeExpenseRatesExtensions
    {
        private static readonly JsonSerializerOptions JsonOptions = new()
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
        };

        public static YppIncomeExpenseRatesData GetRatesData(this IYppIncomeExpenseRatesProperties that)
        {
            // A null or empty payload, or JSON that deserializes to null such as the literal null,
            // yields a new default data object instead of null.
            if (string.IsNullOrEmpty(that.YppIncomeExpenseRatesJson))
                return new YppIncomeExpenseRatesData();

            return JsonSerializer.Deserialize<YppIncomeExpenseRatesData>(that.YppIncomeExpenseRatesJson, JsonOptions)
                   ?? new YppIncomeExpenseRatesData();
        }

        public static void SetRatesData(this IYppIncomeExpenseRatesProperties that, YppIncomeExpenseRatesData data)
        {
            that.YppIncomeExpenseRatesJson = JsonSerializer.Serialize(data, JsonOptions);
        }

        public static YppIncomeExpenseRatesDto ToDto(this IYppIncomeExpenseRatesProperties that)
        {
            return new YppIncomeExpenseRatesDto
            {
                YppIncomeExpenseRatesId = that.YppIncomeExpenseRatesId,
                FarmId = that.FarmId,
                CropYear = that.CropYear,
                Description = that.Description,
                YppIncomeExpenseRatesJson = that.YppIncomeExpenseRatesJson,
                CreatedByUserId = that.CreatedByUserId,
                ModifiedByUserId = that.ModifiedByUserId,
                CreatedDate = that.CreatedDate,
                UpdatedDate = that.UpdatedDate
            };
        }

        /// <summary>
        /// Copies every field, including the audit users and dates. The id is overwritten only when
        /// includeId is true, so by default the target keeps its own key.
        /// </summary>
        public static void FromDto(this IYppIncomeExpenseRatesProperties that, IYppIncomeExpenseRatesProperties dto, bool includeId = false)
        {
            that.FarmId = dto.FarmId;
            that.CropYear = dto.CropYear;
            that.Description = dto.Description;
            that.YppIncomeExpenseRatesJson = dto.YppIncomeExpenseRatesJson;
            that.CreatedByUserId = dto.CreatedByUserId;
            that.ModifiedByUserId = dto.ModifiedByUserId;
            that.CreatedDate = dto.CreatedDate;
            that.UpdatedDate = dto.UpdatedDate;

            if (includeId)
            {
                that.YppIncomeExpenseRatesId = dto.YppIncomeExpenseRatesId;
            }
        }
    }
}
