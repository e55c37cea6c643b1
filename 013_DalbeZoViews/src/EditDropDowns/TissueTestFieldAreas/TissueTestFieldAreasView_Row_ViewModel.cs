/*
 * Wraps one tissue test field area record for a list row, exposing its ID, its editable field area
 * text and a selection flag. The parent list view model creates each row and must call
 * TissueTestFieldAreaLoadData before FieldArea or IsSelected is set, because both setters use the
 * record and parent stored there. An edit to FieldArea is written back to the record and saved
 * only when the text differs, and a selection change asks the parent to recompute its button
 * state.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;

namespace DalbeZo.Views.EditDropDowns.TissueTestFieldAreas
{
    public class TissueTestFieldAreasView_Row_ViewModel : ViewModelBase
    {
        #region Constructor/Destructor

        public TissueTestFieldAreasView_Row_ViewModel()
        {

        }
        #endregion // Constructor/Destructor

        #region Variables
        private TissueTestFieldAreasView_ViewModel parentViewModel;
        #endregion // Variables

        private TissueTestFieldArea tissueTestFieldArea;
        public TissueTestFieldArea TissueTestFieldArea
        {
            get
            {
                return tissueTestFieldArea;
            }
        }

        Guid tissueTestFieldAreaID = Guid.Empty;
        public Guid TissueTestFieldAreaID
        {
            get
            {
                return tissueTestFieldAreaID;
            }
        }

        string fieldArea;
        public string FieldArea
        {
            get
            {
                return fieldArea;
            }
            set
            {
                fieldArea = value;
                OnPropertyChanged("FieldArea");

                // Saves only when the text differs from the record, so assigning the same value
                // writes nothing to the database.
                if (tissueTestFieldArea.FieldArea != fieldArea)
                {
                    tissueTestFieldArea.FieldArea = fieldArea;
                    tissueTestFieldArea.Save();
                }
            }
        }

        public void TissueTestFieldAreaLoadData(TissueTestFieldArea tissueTestFieldArea, TissueTestFieldAreasView_ViewModel parentViewModel)
        {
            this.parentViewModel = parentViewModel;

            this.tissueTestFieldArea = tissueTestFieldArea;

            tissueTestFieldAreaID = this.tissueTestFieldArea.TissueTestFieldAreaID;
            // Sets the backing field rather than the FieldArea setter, so loading raises the
            // change notification without saving the record back.
            fieldArea = this.tissueTestFieldArea.FieldArea;
            OnPropertyChanged("FieldArea");
        }

        bool isSelected;
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                // The flag is stored before the parent is notified, because RefreshButtonIsEnabled
                // reads IsSelected on every row, this one included.
                isSelected = value;
                // Update the RefreshButtonIsEnabled property in the View Model
                parentViewModel.RefreshButtonIsEnabled();

                OnPropertyChanged("IsSelected");
            }
        }
    }
}
