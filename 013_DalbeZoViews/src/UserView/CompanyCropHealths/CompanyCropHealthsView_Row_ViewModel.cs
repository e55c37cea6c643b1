/*
 * Wraps one stored crop health record as a row of the crop health list. The parent view model
 * creates each row and must call CompanyCropHealthLoadData before any setter runs, because the
 * setters use both the record and the parent. Renaming writes through to the record and saves it,
 * and selecting tells the parent to recompute its button state.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;

namespace DalbeZo.Views.UserView.CompanyCropHealths
{
    public class CompanyCropHealthsView_Row_ViewModel : ViewModelBase
    {
        private Guid _companyCropHealthID = Guid.Empty;
        private CompanyCropHealthsView_ViewModel _parentViewModel;
        private CompanyCropHealth _companyCropHealth;
        private string _cropHealthName;
        private bool _isSelected;

        public CompanyCropHealthsView_Row_ViewModel(){}

        public CompanyCropHealth CompanyCropHealth
        {
            get { return _companyCropHealth; }
        }

        public Guid CompanyCropHealthID
        {
            get { return _companyCropHealthID; }
        }

        public string CropHealthName
        {
            get { return _cropHealthName; }
            set
            {
                _cropHealthName = value;
                OnPropertyChanged("CropHealthName");
                // Saves only when the name really differs from the stored one, so rebinding the
                // same text does not write the record again.
                if (_companyCropHealth.CropHealthName != _cropHealthName)
                {
                    _companyCropHealth.CropHealthName = _cropHealthName;
                    _companyCropHealth.Save();
                }
            }
        }

        public void CompanyCropHealthLoadData(CompanyCropHealth companyCropHealth, CompanyCropHealthsView_ViewModel parentViewModel)
        {
            this._parentViewModel = parentViewModel;
            this._companyCropHealth = companyCropHealth;
            this._companyCropHealthID = this._companyCropHealth.CompanyCropHealthID;
            this._cropHealthName = this._companyCropHealth.CropHealthName;

            // The fields are filled directly, so the setter's save is bypassed during loading;
            // this notification refreshes the bound name.
            OnPropertyChanged("CropHealthName"); 
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                // The parent reads IsSelected on every row, so the new value must be stored before
                // this call.
                _parentViewModel.RefreshButtonIsEnabled();
                OnPropertyChanged("IsSelected");
            }
        }
    }
}
