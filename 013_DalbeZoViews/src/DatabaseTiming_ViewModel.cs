/*
 * View model for a diagnostics panel that reads and switches the SQLite timing logger it gets from
 * SQLLiteTimingLoggerFactory. Refresh copies the logger's text into ResultText. The toggle flips
 * the logger's capture flag and mirrors the new value into CaptureEnabled for binding. Both
 * commands ask the factory for the logger each time they run instead of keeping a reference.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using CropRecordsWPF;

using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Reports;

namespace DalbeZo.Views
{
    [SRDITransient]
    public class DatabaseTiming_ViewModel : ViewModelBase
    {

        /// <summary>
        /// Local mirror of the logger's capture flag. It starts false whatever the logger holds and
        /// changes only through ToggleCapture, so it can differ from the logger until that command
        /// first runs.
        /// </summary>
        private bool _captureEnabled = false;

        public override Type WPFViewType()
        {
            return typeof(DatabaseTiming_View);
        }

        private string _resultText = "";
        public string ResultText
        {
            get { return _resultText; }
            set { _resultText = value; RaisePropertyChanged(nameof(ResultText)); }
        }

        public bool CaptureEnabled
        {
            get { return _captureEnabled; }
            set { _captureEnabled = value; RaisePropertyChanged(nameof(CaptureEnabled)); }
        }
        public DatabaseTiming_ViewModel(ClientDeviceUser clientDeviceUser)
        {

            HeaderText = "Database Timing";
        }


        public async Task SetApp(CropRecordsApp app)
        {
            this.App = app;
        }


        public ICommand RefreshCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    ISRSQLiteTimingLogger timingLogger = SQLLiteTimingLoggerFactory.GetTimingLogger();
                    string result = timingLogger.GetText();
                    ResultText = result;
                }
                );
            }
        }

        public ICommand ToggleCapture
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    ISRSQLiteTimingLogger timingLogger = SQLLiteTimingLoggerFactory.GetTimingLogger();
                    // The chained assignment first writes the inverted flag to the logger, then
                    // stores that same value in CaptureEnabled so the view shows the new state.
                    CaptureEnabled = timingLogger.CaptureTiming = !timingLogger.CaptureTiming;
                }
                );
            }
        }

    }
}
