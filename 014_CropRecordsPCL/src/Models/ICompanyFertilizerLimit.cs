using System;

namespace CropRecordsPCL.Models {
    /// <summary>
    /// This is a company's fertilizer limit for one product, with a base max rate and a versioned
    /// JSON table.
    /// </summary>
    public interface ICompanyFertilizerLimit {
        double BaseMaxRate { get; set; }
        string BaseMaxRateUnit { get; set; }
        Guid CompanyFertilizerLimitID { get; set; }
        Guid CompanyID { get; set; }
        /// <summary>
        /// FertilizerLimitTableJsonVersion tells how to read this JSON.
        /// </summary>
        string FertilizerLimitTableJson { get; set; }
        string FertilizerLimitTableJsonVersion { get; set; }
        string Product { get; set; }

        /// <summary>
        /// Delete this object
        /// </summary>
        void Delete();

        /// <summary>
        /// Delete Object, don't add to revision history
        /// </summary>
        /// <param name="AddRevision">If set to <c>true</c> add revision.</param>
        void Delete(bool AddRevision);

        /// <summary>
        /// Row ID for this object
        /// </summary>
        /// <returns>The I.</returns>
        Guid RowID();

        /// <summary>
        /// Saves the object entry back to the database
        /// </summary>
        void Save();
    }
}
