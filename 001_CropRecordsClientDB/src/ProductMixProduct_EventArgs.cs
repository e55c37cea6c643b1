/*
 * Carries the IDs of a changed product mix product, its mix, its herbicide and its company, each
 * defaulting to Guid.Empty.
 */
using System;
using CropRecordsClientDB;
using CropRecordsPCL.Models;



namespace CropRecordsClientDB
{
    #region ProductMixProduct_EventArgs
    public class ProductMixProduct_EventArgs : CR_EventArgs
    {
        public Guid ProductMixProductID = Guid.Empty;
        public Guid ProductMixID = Guid.Empty;
        public Guid HerbicideID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;
    }
    #endregion
}
