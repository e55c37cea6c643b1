/*
 * Wraps a land form modification for display in a list, building its label once, at construction,
 * from the record's region and description.
 */
using CropRecordsClientDB;
using System;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionGeneration
{
    public class VariableRatePrescriptionGenerationView_LandForm_ViewModel : ViewModelBase
    {
        private CropRecordsClientDB.LandFormMod landFormMod;

        private string landFormDescription = "";
        public CropRecordsClientDB.LandFormMod LandFormMod
        {
            get { return landFormMod; }
            set { landFormMod = value; }
        }
        public string LandFormDescription
        {
            get { return landFormDescription; }
            set
            {
                landFormDescription = value;
                this.OnPropertyChanged("LandFormDescription");
            }
        }



        
        /// <summary>
        /// The record must be non-null. The label takes the form "region - description" and is set
        /// through the property, so a change notice is raised.
        /// </summary>
        public VariableRatePrescriptionGenerationView_LandForm_ViewModel(CropRecordsClientDB.LandFormMod landFormMod)
            
        {
            LandFormMod = landFormMod;
            LandFormDescription = String.Format("{0} - {1}",
                                                landFormMod.Region,
                                                landFormMod.Description);
        }
    }
}
