/*
 * One entry in the crop-year picker: it shows the year, marked as the default when flagged, and
 * can make itself the user's default crop year.
 */
using CropRecordsWPF;
using System.Globalization;

namespace DalbeZo.Views.CropsWPF.FarmCropPlantings
{
    public class FarmCropPlantingsCropYearViewModel : ViewModelBase
    {
        private readonly FarmCropPlantingsViewModel _parentViewModel;
        private int _cropYear;
        private bool _isDefaultCropYear;
        /// <summary>
        /// Both setters below also raise this text, since it depends on both fields.
        /// </summary>
        public string CropYearText { get { return _isDefaultCropYear ? $"{_cropYear} (default)" : _cropYear.ToString(CultureInfo.InvariantCulture); } }
        public int CropYear
        {
            get { return _cropYear; }
            set { SetProperty(ref _cropYear, value); RaisePropertyChanged(nameof(CropYearText)); }
        }


        public bool IsDefaultCropYear
        {
            get { return _isDefaultCropYear; }
            set { SetProperty(ref _isDefaultCropYear, value); RaisePropertyChanged(nameof(CropYearText)); }
        }

        public FarmCropPlantingsCropYearViewModel(CropRecordsApp app, FarmCropPlantingsViewModel parentViewModel, int cropYear, bool defaultCropYear)
        {
            App = app;
            _parentViewModel = parentViewModel;
            _cropYear = cropYear;
            _isDefaultCropYear = defaultCropYear;
        }

        /// <summary>
        /// A new command is built on every read, and with no signed-in device user it changes
        /// nothing. Siblings are cleared through the parent first, so this item's flag, set last,
        /// is not cleared again. The year is saved on the user before the flag is shown.
        /// </summary>
        public System.Windows.Input.ICommand SetAsDefaultCropYearCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    var user = App.NavigationState.ClientDeviceUser;
                    if (user is null)
                        return;
                    _parentViewModel.SetAllCropYearsToNotDefault();
                    user.DefaultCropYear = _cropYear;
                    user.Save();
                    IsDefaultCropYear = true;
                });
            }
        }
    }

}
