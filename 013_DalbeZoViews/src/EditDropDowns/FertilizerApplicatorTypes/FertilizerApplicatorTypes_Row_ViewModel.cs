/*
 * Wraps one FertilizerApplicatorType record as an editable list row. SetApplicatorType must run
 * first, because it stores the record that every later edit writes to. After that, each change to
 * ApplicatorType is copied into the record and saved at once. The delete command asks for a Yes/No
 * confirmation, then marks the record Obsolete and saves it. Removing the row from its list is
 * left to the list's view model.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.EditDropDowns.FertilizerApplicatorTypes
{
	public class FertilizerApplicatorTypes_Row_ViewModel : ViewModelBase
    {
        private FertilizerApplicatorType? fertilizerapplicatortype = null;

        private CropRecordsApp _App;

        /// <summary>
        /// Guid.Empty until SetApplicatorType has supplied a record, so an unset row matches no
        /// real ID.
        /// </summary>
        public Guid FertilizerApplicatorTypeID
        {
            get
            {
                if (fertilizerapplicatortype != null) return fertilizerapplicatortype.FertilizerApplicatorTypeID;
                return Guid.Empty;
            }
        }

        private string applicatorType;
        public string ApplicatorType
        {
            get { return applicatorType; }
            set
            {
                applicatorType = value;
                OnPropertyChanged("ApplicatorType");
                // Compares with the record rather than the old field, so setting the value the
                // record already holds causes no save. Needs SetApplicatorType to have run first.
                if (fertilizerapplicatortype!.ApplicatorType != applicatorType)
                {
                    fertilizerapplicatortype.ApplicatorType = applicatorType;
                    fertilizerapplicatortype.Save();
                }
            }
        }

        public FertilizerApplicatorTypes_Row_ViewModel() { }

        public void SetApplicatorType(FertilizerApplicatorType fertilizerapplicatortype, CropRecordsApp _App)
        {
            this.fertilizerapplicatortype = fertilizerapplicatortype;
            this._App = _App;

            // Assigns the backing field, not the property, so that loading the record does not
            // trigger the save in the setter.
            applicatorType = fertilizerapplicatortype.ApplicatorType;

            RaisePropertyChanged("ApplicatorType");
        }

        #region deletebutton
        private ICommand? deletecommand = null;
        public ICommand DeleteButtonPressed
        {
            get
            {
                return deletecommand ?? (deletecommand
                  = new DelegateCommand(DeleteButtonCommand));
            }
        }
        private void DeleteButtonCommand()
        {
            MessageBoxResult result = MessageBox.Show("Are you sure you want to delete?", "Confirm Delete!", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                fertilizerapplicatortype!.Obsolete = true;
                fertilizerapplicatortype.Save();
            }
        }
        #endregion
    }
}
