/*
 * Holds one crop records farm's name and ID, defaulting to empty values.
 */
using System;

namespace CropRecordsPCL.ClimateFieldView
{
    public class ClimateFieldView_Configuration_CropRecordsFarm
    {
        public string FarmName { get; set; } = "";
        public Guid FarmID { get; set; } = Guid.Empty;
    }
}
