/*
 * Holds an applicator type's ID, type text and obsolete flag, defaulting to Guid.Empty, empty and
 * false.
 */
using System;


namespace CropRecordsClientDB
{
    public class FertilizerApplicatorType_EventArgs : CR_EventArgs
    {
        public Guid FertilizerApplicatorTypeID = Guid.Empty;
        public string ApplicatorType = "";
        public bool Obsolete = false;
    }
}
