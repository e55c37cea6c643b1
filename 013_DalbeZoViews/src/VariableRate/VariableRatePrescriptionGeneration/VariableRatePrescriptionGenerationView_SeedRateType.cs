/*
 * Holds a display description paired with a stored value for one seed rate type, both given at
 * construction.
 */
namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionGeneration
{
    /// <summary>
    /// Has no base class or notification, so changes made through the setters are not announced to
    /// any bound view.
    /// </summary>
    public class VariableRatePrescriptionGenerationView_SeedRateType
    {
        private string seedRateTypeDescription = "";
        private string seedRateTypeValue = "";

        public string SeedRateTypeDescription
        {
            get { return seedRateTypeDescription; }
            set
            {
                seedRateTypeDescription = value;
            }
        }

        public string SeedRateTypeValue
        {
            get { return seedRateTypeValue; }
            set
            {
                seedRateTypeValue = value;
            }
        }

        public VariableRatePrescriptionGenerationView_SeedRateType(string seedRateTypeDescription, string seedRateTypeValue)
        {
            this.seedRateTypeDescription = seedRateTypeDescription;
            this.seedRateTypeValue = seedRateTypeValue;
        }
    }
}
