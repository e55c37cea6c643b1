/*
 * Validation states of a variable rate calculation; NotValidated is the default.
 */
namespace CropRecordsClientDB.Models.VariableRate
{
    public enum VR_Calculation_ValidationState
    {
        NotValidated = 0,
        Validated = 1,
        ValidationError = 2
    }
}
