/*
 * Read-only display model for one weed observation detail. Four string properties raise change
 * notifications, and WeedObservationDetailID remembers which database row they came from.
 * SetWeedObservationDetail copies from a loaded detail. Reload reads that row again by the stored
 * ID.
 */
using System;
using System.Web;

using CropRecordsPCL.Models;
using CropRecordsClientDB;

namespace DalbeZo.Views.Observations.WeedObservationEditorWPF
{
    public class WeedObservationViewOnly_Weed_ViewModel : ViewModelBase
    {
        private string _WeedName = "";
        public string WeedName
        {
            get { return _WeedName; }
            set
            {
                _WeedName = value;
                RaisePropertyChanged("WeedName");
            }
        }

        private string _Severity = "";
        public string Severity
        {
            get { return _Severity; }
            set
            {
                _Severity = value;
                RaisePropertyChanged("Severity");
            }
        }

        private string _WeedStage = "";
        public string WeedStage
        {
            get { return _WeedStage; }
            set
            {
                _WeedStage = value;
                RaisePropertyChanged("WeedStage");
            }
        }

        private string _WeedDistribution = "";
        public string WeedDistribution
        {
            get { return _WeedDistribution; }
            set
            {
                _WeedDistribution = value;
                RaisePropertyChanged("WeedDistribution");
            }
        }

        public Guid WeedObservationDetailID { get; set; }

        public WeedObservationViewOnly_Weed_ViewModel(CropRecordsApp app)
        {
            App = app;
            // Stays Guid.Empty until SetWeedObservationDetail runs, so Reload should only be
            // called after that.
            WeedObservationDetailID = Guid.Empty;
        }

        public void Reload()
        {
            // Goes back to the database by ID, so edits saved elsewhere show up here.
            var weedDetail = new CropRecordsClientDB.WeedObservationDetail(App.NavigationState.dbinfo, this.WeedObservationDetailID);

            SetWeedObservationDetail(weedDetail);
        }

        public void SetWeedObservationDetail(WeedObservationDetail wod)
        {
            WeedName = wod.WeedName;
            Severity = wod.Severity;
            WeedStage = wod.WeedStage;
            WeedDistribution = wod.Distribution;

            // Stores the detail's own ID so a later Reload fetches this same row.
            this.WeedObservationDetailID = wod.WeedObservationDetailID;
        }
    }
}
