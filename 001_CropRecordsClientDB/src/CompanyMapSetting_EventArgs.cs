using CropRecordsPCL;
using System;

namespace CropRecordsClientDB
{
    /// <summary>
    /// A data holder for the CR_EventArgs
    /// </summary>
    public class CompanyMapSetting_EventArgs : CR_EventArgs
    {
        /// <summary>
        /// Identifies which company's map settings changed.
        /// </summary>
        public System.Guid CompanyID = System.Guid.Empty;
        public CompanyMapSetting_EventArgs() : base()
        {

        }
    }
}
