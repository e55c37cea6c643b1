/*
 * Holds one entry in the crop-year list. The year is stored as a string; the constructor writes
 * the field directly without notifying, while later assignments through the property raise a
 * change notification.
 */
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.YieldPotentialProgram.FarmYPPOverview
{
    [SRDITransient]
    public class FarmYPPOverview_View_CropYear_ViewModel : ViewModelBase
    {

        public string CropYear
        {
            get => _cropYear;
            set
            {
                _cropYear = value;
                RaisePropertyChanged(nameof(CropYear));
            }
        }

        private string _cropYear = string.Empty;
      
        public FarmYPPOverview_View_CropYear_ViewModel(CropRecordsApp app, string cropYear)
        {
            App = app;
            _cropYear = cropYear;
        }
    }
}
