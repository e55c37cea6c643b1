/*
 * Wraps one AirDrillFertPlacement record as an editable row with two text fields and a delete
 * command. SetAirDrillFertPlacement must run first: it stores the record and App, copies the
 * record's values into the backing fields and raises change notifications. After that, each setter
 * writes the new text to the record and saves it, but only when the text differs from the record's
 * value. The delete command marks the record obsolete and saves it instead of removing it.
 */
using System;
using System.Windows.Input;

using CropRecordsWPF;
using System.Windows;
using CropRecordsClientDB;

namespace DalbeZo.Views.EditDropDowns.AirDrillFertPlacements
{
    public class AirDrillFertPlacementEditor_Row_ViewModel : ViewModelBase
    {
        private AirDrillFertPlacement airdrillfertplacement;        
        public Guid AirDrillFertPlacementID
        {
            get
            {
                // Returns Guid.Empty until SetAirDrillFertPlacement supplies a record, so an
                // unbound row matches no real ID.
                if (airdrillfertplacement != null)
                {
                    return airdrillfertplacement.AirDrillFertPlacementID;
                }
                else
                {
                    return Guid.Empty;
                }
            }
        }

        private string fertPlacement;
        public string FertPlacement
        {
            get { return fertPlacement; }
            set
            {
                fertPlacement = value;
                // Comparing against the record first skips a save when the binding pushes back an
                // unchanged value; the record is used without a null check, so the row must be
                // bound before any edit reaches here.
                if (airdrillfertplacement.FertPlacement != fertPlacement) 
                {
                    airdrillfertplacement.FertPlacement = fertPlacement;
                    airdrillfertplacement.Save();
                }
            }
        }

        private string description;        
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                if (airdrillfertplacement.Description != description)
                {
                    airdrillfertplacement.Description = description;
                    airdrillfertplacement.Save();
                }
            }
        }
        private ICommand deletecommand;

        public AirDrillFertPlacementEditor_Row_ViewModel() { }

        public void SetAirDrillFertPlacement(AirDrillFertPlacement airdrillfertplacement, CropRecordsApp _App)
        {
            App = _App;
            this.airdrillfertplacement = airdrillfertplacement;
            // Writing the backing fields rather than the properties loads the values without
            // triggering a save.
            fertPlacement = airdrillfertplacement.FertPlacement;
            description = airdrillfertplacement.Description;
            OnPropertyChanged("FertPlacement");
            OnPropertyChanged("Description");
        }
        public ICommand DeleteButtonPressed
        {
            get
            {
                if (deletecommand == null)
                    deletecommand = new DelegateCommand(new Action(DeleteButtonCommand));

                return deletecommand;
            }
        }
        private void DeleteButtonCommand()
        {
            MessageBoxResult result = MessageBox.Show("Are you sure you want to delete?", "Confirm Delete!", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                airdrillfertplacement.Obsolete = true;
                airdrillfertplacement.Save();
            }
        }

    }
}
