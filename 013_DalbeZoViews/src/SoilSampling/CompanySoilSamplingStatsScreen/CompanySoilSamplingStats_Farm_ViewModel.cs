/*
 * Holds one farm's soil sampling progress for a row of the company soil sampling stats view.
 * SetApp copies each value from a server farm status record into a private backing field and
 * raises a change for that property right after. The backing fields are assigned nowhere else, so
 * the read-only getters change only when SetApp runs again. SetApp also works out how many fields
 * remain to be sampled and keeps that count as a number and in two text forms.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using static CropRecordsPCL.SwatConstants;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using NLog;
using System;

namespace DalbeZo.Views.SoilSampling.CompanySoilSamplingStatsScreen
{
    public class CompanySoilSamplingStats_Farm_ViewModel : ViewModelBase
    {
        private Company company;
        private ServerSync_GetCompanySoilTestStatus_Farm_V1 farm;
        private string _farmName = "";
        private string _town = "";
        private string _state = "";
        private string _country = "";
        private long _fieldsToBeSampled;
        private string _remainingToBeSampled = "";
        private string _remainingToBeSampled2 = "";
        private long _readyToBeSampled;
        private long _readyToGroundTruth;
        private long _fieldsSampled;
        private string _consultantContact = "";
        private string _businessRegion = "";
        private string _notes = "";

        public string AssignedSampler { get; set; } = "";
        /// <summary>
        /// Returns the view type that displays this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(CompanySoilSamplingStats_View);
        }

        /// <summary>
        /// Numeric remaining count, FieldsToBeSampled minus Sampled, set by SetApp alongside its
        /// two text forms.
        /// </summary>
        public long Remaining { get; set; }
        public string FarmName { get { return _farmName; } }
        public string Town { get { return _town; } }
        public string State { get { return _state; } }
        public string Country { get { return _country; } }
        public long FieldsToBeSampled { get { return _fieldsToBeSampled; } }
        public string RemainingToBeSampled { get { return _remainingToBeSampled; } }
        public string RemainingToBeSampled2 { get { return _remainingToBeSampled2; } }
        public long ReadyToBeSampled { get { return _readyToBeSampled; } }
        public long ReadyToGroundTruth { get { return _readyToGroundTruth; } }
        public long FieldsSampled { get { return _fieldsSampled; } }
        public string ConsultantContact { get { return _consultantContact; } }
        public string BusinessRegion { get { return _businessRegion; } }
        public string Notes { get { return _notes; } }
        public long PriorityCount { get; set; }
        public long MultiDepthCount { get; set; }
        private SoilSampleStatus _farmStatus = SoilSampleStatus.Planned;
        /// <summary>
        /// The setter raises its own change, so SetApp assigns through this property rather than
        /// the backing field.
        /// </summary>
        public SoilSampleStatus FarmStatus
        {
            get { return _farmStatus; }
            set { _farmStatus = value; RaisePropertyChanged(nameof(FarmStatus)); }
        }
        public void SetApp(
            CropRecordsApp app
          , Company company
          , string season
          , ClientDeviceUser clientDeviceUser
          , ServerSync_GetCompanySoilTestStatus_Farm_V1 farm)
        {
            App = app;
            this.company = company;
            this.farm = farm;
           
            _farmName = farm.FarmName;
            this.RaisePropertyChanged("FarmName");

            _town = farm.Town;
            this.RaisePropertyChanged("Town");

            _state = farm.State;
            this.RaisePropertyChanged("State");

            _country = farm.Country;
            this.RaisePropertyChanged("Country");

            _fieldsToBeSampled = farm.FieldsToBeSampled;
            this.RaisePropertyChanged("FieldsToBeSampled");

            FarmStatus = farm.FarmStatus;


            // Example: 12 fields to be sampled with 7 sampled gives 5, and with 3 ready the first
            // text form becomes "5 (3 Ready)".
            long remaining = farm.FieldsToBeSampled - farm.Sampled;
            // When nothing remains, the first text form is blank rather than "0 (3 Ready)".
            if (remaining == 0)
            {
                _remainingToBeSampled = "";
            }
            else
            {
                this._remainingToBeSampled = $"{remaining} ({farm.ReadyToBeSampled} Ready)";
            }
            Remaining = remaining;
            this.RaisePropertyChanged(nameof(RemainingToBeSampled));
            this.RaisePropertyChanged(nameof(Remaining));

            // The second text form keeps the bare number even when it is 0, so that case shows "0"
            // instead of blank.
            _remainingToBeSampled2 = $"{remaining}";
            this.RaisePropertyChanged(nameof(RemainingToBeSampled2));


            _readyToBeSampled = farm.ReadyToBeSampled;
            this.RaisePropertyChanged(nameof(ReadyToBeSampled));

            _readyToGroundTruth = farm.NumFieldsReadyToGroundTruth;
            this.RaisePropertyChanged(nameof(ReadyToGroundTruth));

            _fieldsSampled = farm.Sampled;
            this.RaisePropertyChanged(nameof(FieldsSampled));

            _consultantContact = farm.ConsultantContact;
            this.RaisePropertyChanged(nameof(ConsultantContact));

            _businessRegion = farm.BusinessRegion;
            this.RaisePropertyChanged(nameof(BusinessRegion));

            _notes = farm.Notes;
            this.RaisePropertyChanged(nameof(Notes));

            // These three auto-properties are assigned with no RaisePropertyChanged call here,
            // unlike the values above.
            this.PriorityCount = farm.PriorityCount;
            this.MultiDepthCount = farm.MultiDepthCount;

            this.AssignedSampler = farm.AssignedSampler;
        }
    }
}
