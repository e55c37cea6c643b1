/*
 * One product line within a product mix, linked by ProductMixID, naming a herbicide with its
 * group, rate, rate type, rain-fast hours, notes and sort order.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IProductMixProduct
    {
        string HerbicideGroup { get; set; }
        Guid HerbicideID { get; set; }
        string HerbicideName { get; set; }
        /// <summary>
        /// This member is get-only, so callers can read it but cannot set it through this
        /// interface.
        /// </summary>
        string HerbicideNameAndRate { get; }
        string HoursRainFast { get; set; }
        string Notes { get; set; }
        Guid ProductMixID { get; set; }
        Guid ProductMixProductID { get; set; }
        string Rate { get; set; }
        string RateType { get; set; }
        long SortOrder { get; set; }

        void Delete();
        void Delete(bool AddRevision);
        bool Load(Guid ProductMixProductIDToLoad);
        bool Reload();
        Guid RowID();
        void Save();
    }
}
