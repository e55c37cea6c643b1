/*
 * Carries the ids involved in a field work order blend change, each defaulting to Guid.Empty.
 */
using System;

namespace CropRecordsClientDB
{
    public class FieldWorkOrderBlend_EventArgs : CR_EventArgs
    {
        #region members

        public Guid FieldWorkOrderBlendID = Guid.Empty;
        public Guid FieldWorkOrderID = Guid.Empty;
        public Guid BlendID = Guid.Empty;

        #endregion members
    }
}
