/*
 * Holds one imported activity record and lets it be reset for reuse. The record covers the company
 * or farm it belongs to, its processing and download times, the activity's created, updated, date
 * and start/end times, and its id, length, type and field ids. Two flags mark whether it was
 * processed and whether it already exists in the database. ClearObject returns an instance to a
 * blank state.
 */
namespace RenraTec.ClimateFieldView
{
    public class CFVADAPTImportBase
    {
        #region Public Properties

        public Guid CfvADAPTImportID { get; set; } = Guid.Empty;
        public Guid CompanyOrFarmID { get; set; } = Guid.Empty;
        public DateTime ProcessingDate { get; set; }
        public DateTime DownloadDate { get; set; }
        public DateTime CfvCreatedDate { get; set; }
        public DateTime CfvUpdatedDate { get; set; }
        public DateTime CfvActivityDate { get; set; }
        public DateTime CfvActivityStartTime { get; set; }
        public DateTime CfvActivityEndTime { get; set; }
        public string CfvActivityId { get; set; } = String.Empty;
        public long CfvActivityLength { get; set; }
        public string CfvActivityType { get; set; } = String.Empty;
        public string CfvFieldIds { get; set; } = String.Empty;
        public bool Processed { get; set; }
        public bool ExistsInDatabase { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Every DateTime goes back to new DateTime() (DateTime.MinValue) except ProcessingDate,
        /// which gets the current UTC time. A cleared object therefore differs from a newly
        /// constructed one, whose ProcessingDate is MinValue.
        /// </summary>
        public void ClearObject()
        {
            CfvADAPTImportID = Guid.Empty;
            CompanyOrFarmID = Guid.Empty;
            ProcessingDate = DateTime.UtcNow;
            DownloadDate = new DateTime();
            CfvCreatedDate = new DateTime();
            CfvUpdatedDate = new DateTime();
            CfvActivityDate = new DateTime();
            CfvActivityStartTime = new DateTime();
            CfvActivityEndTime = new DateTime();
            CfvActivityId = string.Empty;
            CfvActivityLength = 0;
            CfvActivityType = string.Empty;
            CfvFieldIds = string.Empty;
            Processed = false;
            ExistsInDatabase = false;
        }

        #endregion Public Methods
    }
}
