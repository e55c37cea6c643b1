/*
 * Holds one weed row for the picker: WeedName is the on-screen text, and WeedDescription is the
 * text the picker appends to its Weeds string.
 */
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.Reports.CropReportEditor {
    public class CropReportEditor_WeedPicker_Weed_View_ViewModel : ViewModelBase {

        private string weedName = "";
        private string weedDescription = "";

        public string WeedName {
            get => weedName;

            set {
                weedName = value;
                RaisePropertyChanged("WeedName");
            }
        }

        public string WeedDescription {
            get => weedDescription;

            set {
                weedDescription = value;
                RaisePropertyChanged("WeedDescription");
            }
        }

        public CropReportEditor_WeedPicker_Weed_View_ViewModel() { }

        /// <summary>
        /// Writes the backing fields without change notifications. The picker calls this before
        /// adding the row to a bound list, so the first read already sees these values.
        /// </summary>
        public void SetWeed(CropRecordsApp app, string weedName, string weedDescription) {
            App = app;
            this.weedName = weedName;
            this.weedDescription = weedDescription;
        }

        public override void Dispose() {
            base.Dispose();
        }
    }
}
