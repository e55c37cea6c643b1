/*
 * Lists agronomic practices, each tagged with a display string through its Description attribute.
 */
using System.ComponentModel;

namespace CropRecordsPCL.Alneto;
public enum AgronomicPracticeType
{
    [Description("Variable Rate")]
    VARIABLE_RATE,
    [Description("EEF")]
    EEF,
    [Description("Yalos")]
    YALOS,
    [Description("4R Nutrient Planning")]
    FOUR_R_NUTRIENT_PLANNING
}
