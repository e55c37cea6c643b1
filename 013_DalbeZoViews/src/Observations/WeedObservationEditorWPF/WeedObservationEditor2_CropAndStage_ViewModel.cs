/*
 * A view model for one crop-and-stage row of a weed observation, holding the crop name and the
 * stage chosen for it. Setting CropStage writes through to the bound WeedObservationCropStage
 * record and saves it when the value differs. EditCropStageCommand toggles a stage picker and, the
 * first time it opens, fills CropDevelopmentStages from the stages of the record's variety's crop.
 * SelectCropStageCommand applies a picked stage and hides the picker. weedObservationCropStage
 * must be set before CropStage is assigned or the picker is opened.
 */
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.Observations.WeedObservationEditorWPF
{
    public class WeedObservationEditor2_CropAndStage_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Set once the stage list has been filled, so reopening the picker does not add the same
        /// stages again.
        /// </summary>
        private bool CropDevelopmentStagesSetup = false;

        public CropRecordsClientDB.WeedObservationCropStage weedObservationCropStage { get; set; }
        public BindingList<String> CropDevelopmentStages {get; set;} = new BindingList<String>();

        private string _cropName = "";
        public string CropName
        {
            get { return _cropName; }
            set { SetProperty(ref _cropName, value, () => CropName); }
        }

        private string _cropStage = "";
        public string CropStage
        {
            get { return _cropStage; }
            set {
                SetProperty(ref _cropStage, value, () => CropStage);
                // Comparing with the record first skips the save when the new value matches what
                // the record already holds.
                if (weedObservationCropStage.CropStage != _cropStage)
                {
                    weedObservationCropStage.CropStage = _cropStage;
                    weedObservationCropStage.Save();
                }
            }
        }

        private bool _cropStagesVisible = false;
        public bool CropStagesVisible
        {
            get
            {
                return _cropStagesVisible;
            }
            set
            {
                SetProperty(ref _cropStagesVisible, value, () => CropStagesVisible);
            }
        }

        private ICommand _editCropStageCommand = null;
        public ICommand EditCropStageCommand
        {
            get
            {
                if (_editCropStageCommand == null)
                {
                    // Created on first access and cached, so every binding shares one command
                    // instance.
                    _editCropStageCommand = new DelegateCommand(EditCropStage);
                }
                return _editCropStageCommand;
            }
        }

        private RelayCommand<string> _SelectCropStageCommand = null;
        public RelayCommand<string> SelectCropStageCommand
        {
            get
            {
                if (_SelectCropStageCommand == null)
                    _SelectCropStageCommand = new RelayCommand<string>(SelectCropStage);
                return _SelectCropStageCommand;
            }
        }
        /// <summary>
        /// Declared async but contains no await, so it runs synchronously. It sets the stage, which
        /// may save, and then closes the picker.
        /// </summary>
        async Task SelectCropStage(string cropStage)
        {
            CropStage = cropStage;
            CropStagesVisible = false;
        }
        private void EditCropStage()
        {
            CropStagesVisible = !CropStagesVisible;
            // Reads the flag just toggled above, so only opening the picker loads stages; closing
            // it does not.
            if (_cropStagesVisible == true)
            {

                if (CropDevelopmentStagesSetup == false)
                {

                    // With no variety or no crop the list stays empty, yet the flag below is still
                    // set, so this view model never looks the stages up again.
                    CropRecordsClientDB.CropVariety cropVariety = weedObservationCropStage.CropVariety;
                    if (cropVariety != null)
                    {
                        CropRecordsClientDB.Crop crop = cropVariety.Crop;
                        if (crop != null)
                        {
                            List<CropRecordsClientDB.CropDevelopmentStage> cropDevelopmentStages = CropRecordsClientDB.Crop_Manager.CropDevelopmentStages(crop);
                            foreach (CropRecordsClientDB.CropDevelopmentStage cropDevelopmentStage in cropDevelopmentStages)
                            {
                                // Empty and single-space stage names are skipped so the picker
                                // shows no blank entries.
                                if (cropDevelopmentStage.DevelopmentStage != "" && cropDevelopmentStage.DevelopmentStage != " ")
                                {

                                    CropDevelopmentStages.Add(cropDevelopmentStage.DevelopmentStage);
                                }
                            }
                        }
                    }
                    CropDevelopmentStagesSetup = true;
                }
            }
        }
    }
}
