/*
 * Farm-level fertilizer rate limit referencing a blend and a fertilizer, with category, product,
 * aggressiveness and soil moisture rating held as strings; it declares no Load method, only Save,
 * Delete and RowID.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFarmFertilizerRateLimit
    {
        void Delete();

        void Delete(bool AddRevision);

        Guid RowID();
        void Save();

        string Aggressiveness { get; set; }
        Guid BlendID { get; set; }
        string Category { get; set; }
        Guid FarmFertilizerRateLimitID { get; set; }
        Guid FarmID { get; set; }
        Guid FertilizerID { get; set; }
        string Product { get; set; }
        string SoilMoistureRating { get; set; }
    }
}
