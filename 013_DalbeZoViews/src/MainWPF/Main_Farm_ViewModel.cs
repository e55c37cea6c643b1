using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.MainWPF
{
    /// <summary>
    /// A Data Context object to store information about a farm
    /// </summary>
    public class Main_Farm_ViewModel : ViewModelBase
    {
        public Farm_Desktop Farm { get; set; }
        private string _farmName = ""; public string FarmName { get { return _farmName; } set { _farmName = value; RaisePropertyChanged("FarmName"); } }

        /// <summary>
        /// The name is copied once at construction, so later changes to farm.FarmName are not
        /// reflected. A null farm throws here.
        /// </summary>
        public Main_Farm_ViewModel(Farm_Desktop farm)
        {
            Farm = farm;
            _farmName = farm.FarmName;
        }
    }
}
