/*
 * Wraps a fertility plan for display in a list, building its label once, at construction, from the
 * plan's crop year and description.
 */
using CropRecordsClientDB;
using System;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionGeneration
{
    public class VariableRatePrescriptionGenerationView_FertilityPlan_ViewModel : ViewModelBase
    {
        private CropRecordsClientDB.FertilityPlan fertilityPlan;

        private string fertilityPlanDescription = "";

        public CropRecordsClientDB.FertilityPlan FertilityPlan
        {
            get { return fertilityPlan; }
            set { fertilityPlan = value; }
        }
        public string FertilityPlanDescription
        {
            get { return fertilityPlanDescription; }
            set
            {
                fertilityPlanDescription = value;
                this.OnPropertyChanged("FertilityPlanDescription");
            }
        }




        /// <summary>
        /// The plan must be non-null. The label takes the form "year - description", and because it
        /// is written to the field directly, no change notice is raised.
        /// </summary>
        public VariableRatePrescriptionGenerationView_FertilityPlan_ViewModel(CropRecordsClientDB.FertilityPlan fertilityPlan)            
        {
            FertilityPlan = fertilityPlan;
            fertilityPlanDescription = String.Format("{0} - {1}",
                                                fertilityPlan.CropYear,
                                                fertilityPlan.Description,
                                                fertilityPlan.FertilityPlanTitle);
        }
    }
}
