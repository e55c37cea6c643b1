using System;


namespace CropRecordsClientDB
{
    /// <summary>
    /// Event args for Field
    /// </summary>
    public class Field_EventArgs : CR_EventArgs
    {
        /// <summary>
        /// The ID of the field who's change is being surfaced
        /// </summary>
        public Guid FieldID = Guid.Empty;

        /// <summary>
        /// Default constructor
        /// </summary>
        public Field_EventArgs()
        {

        }
    }
}
