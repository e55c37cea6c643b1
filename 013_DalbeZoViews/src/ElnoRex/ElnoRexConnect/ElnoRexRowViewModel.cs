/*
 * Holds one admin-side ElnoRex row for display: name, owning company, seeding date, days to fifty
 * percent cover, worker status and the archived flag. SetElnoRexResultV1 fills it from a server
 * result by writing backing fields directly and raising notices itself. The month and day setters
 * rebuild the SeedDate text on each change.
 */
using DalbeZo.Views.ElnoRex.ElnoRexWorkerStatus;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using System.Globalization;

namespace DalbeZo.Views.ElnoRex.ElnoRexConnect
{
    [SRDITransient]
    public class ElnoRexRowViewModel : ViewModelBase
    {
        private string _name;
        private CompanySummary _selectedOwner = new CompanySummary();
        private int _daysUntilFiftyPercent;
        private ElnoRexWorkerStatus.ElnoRexWorkerStatus _workersStatus = ElnoRexWorkerStatus.ElnoRexWorkerStatus.Loading;
        private bool _archived;
        private string _seedDate;
        private bool _showElnoRexFlyout;
        private string _seedDateMonth;
        private int _seedDateDay;

        /// <summary>
        /// ElnoRexRowTemplateSelector reads this flag to pick the archived template. This setter
        /// raises no notice, so SetElnoRexResultV1 raises one itself after writing the field.
        /// </summary>
        public bool Archived
        {
            get => _archived;
            set { _archived = value; }
        }

        /// <summary>
        /// Each assignment rebuilds SeedDate from the current month and day. Setting the month
        /// while the day is still zero leaves SeedDate empty until a nonzero day is set.
        /// </summary>
        public string SeedDateMonth
        {
            get => _seedDateMonth;
            set
            {
                _seedDateMonth = value;
                SeedDate = SetSeedDate();
            }
        }

        public int SeedDateDay
        {
            get => _seedDateDay;
            set
            {
                _seedDateDay = value;
                SeedDate = SetSeedDate();
            }
        }

        public string SeedDate
        {
            get => _seedDate;
            set => SetProperty(ref _seedDate, value);
        }

        public override Type WPFViewType()
        {
            return typeof(ElnoRexRowView);
        }

        public bool ShowElnoRexFlyout
        {
            get => _showElnoRexFlyout;
            set
            {
                // Returns early on an unchanged value, so a no-op set raises no notice.
                if (value == _showElnoRexFlyout) { return; }
                _showElnoRexFlyout = value;
                RaisePropertyChanged(nameof(ShowElnoRexFlyout));
            }
        }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public CompanySummary SelectedOwner
        {
            get => _selectedOwner;
            set
            {
                // Skips the notice when == reports the same owner object.
                if (_selectedOwner == value) { return; }
                _selectedOwner = value;
                RaisePropertyChanged(nameof(SelectedOwner));
            }
        }

        public int DaysUntilFiftyPercent
        {
            get => _daysUntilFiftyPercent;
            set => SetProperty(ref _daysUntilFiftyPercent, value);
        }

        public ElnoRexWorkerStatus.ElnoRexWorkerStatus WorkersStatus
        {
            get => _workersStatus;
            set => SetProperty(ref _workersStatus, value);
        }

        public void SetElnoRexResultV1(ServerSync_Admin_GetElnoRexs_ElnoRex_Result_V1 elnoRex)
        {
            _name = elnoRex.ElnoRexName;
            // Raises notices named after the public properties, so bindings to Name,
            // SelectedOwner, DaysUntilFiftyPercent and Archived refresh.
            RaisePropertyChanged(nameof(Name));
            // Assigns a new owner object rather than mutating the existing one.
            _selectedOwner = new CompanySummary
            {
                CompanyName = elnoRex.OwnedByCompany,
                CompanyID = elnoRex.OwnedByCompanyID
            };
            RaisePropertyChanged(nameof(SelectedOwner));
            // A month number outside 1 to 12 becomes empty text, which makes SeedDate empty below.
            // The day is stored as given.
            _seedDateMonth = IntToMonth(elnoRex.AverageSeedingDateMonth);
            _seedDateDay = elnoRex.AverageSeedingDateDay;
            // Uses the SeedDate setter after both backing fields are written, so the text is built
            // from the new month and day together.
            SeedDate = SetSeedDate();
            RaisePropertyChanged(nameof(_seedDate));
            _daysUntilFiftyPercent = elnoRex.DaysUntilFiftyPercentCover;
            RaisePropertyChanged(nameof(DaysUntilFiftyPercent));
            _archived = elnoRex.Archived;
            RaisePropertyChanged(nameof(Archived));
        }

        /// <summary>
        /// Returns empty when the month is blank or the day is zero, and "month, day" otherwise.
        /// For example, month 4 and day 15 under an English culture give "April, 15". Only a zero
        /// day counts as unset.
        /// </summary>
        private string SetSeedDate()
        {
            if (string.IsNullOrWhiteSpace(SeedDateMonth) || SeedDateDay == 0) { return string.Empty; }
            else { return $"{SeedDateMonth}, {SeedDateDay}"; }
        }

        /// <summary>
        /// The name comes from CurrentCulture, so the same number gives different text per culture.
        /// The range check keeps GetMonthName within 1 to 12.
        /// </summary>
        private string IntToMonth(int monthNumber)
        {
            if (monthNumber < 1 || monthNumber > 12) { return string.Empty; }

            return CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(monthNumber);
        }


    }
}
