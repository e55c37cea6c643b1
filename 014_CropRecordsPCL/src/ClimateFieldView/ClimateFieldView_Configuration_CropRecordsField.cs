/*
 * Holds one crop records field's name and ID, defaulting to empty values.
 */
using System;

namespace CropRecordsPCL.ClimateFieldView
{
    public class ClimateFieldView_Configuration_CropRecordsField
    {
        public string FieldName { get; set; } = "";
        public Guid FieldID { get; set; } = Guid.Empty;
    }
}
