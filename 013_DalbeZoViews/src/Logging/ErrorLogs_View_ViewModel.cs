/*
 * Builds the list of log file names from the logging folder and shows the text of the one picked.
 * SetApp and RefreshCommand each rebuild LogFiles from disk. Setting SelectedLogFile reads that
 * file into LogText, whose change notice updates the bound view.
 */
using CropRecordsPCL;
using CropRecords.Logging;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Input;

namespace DalbeZo.Views.Logging
{
    /// <summary>
    /// The error logs that this device wrote (the crlog_*.txt files of the logging folder), newest
    /// first; the selected one's lines are shown.
    /// </summary>
    [SRDITransient]
    public class ErrorLogs_View_ViewModel : ViewModelBase
    {
        private string _selectedLogFile;
        private string _logText = "";

        public override Type WPFViewType()
        {
            return typeof(ErrorLogs_View);
        }

        public BindingList<string> LogFiles { get; } = new BindingList<string>();

        public string SelectedLogFile
        {
            get { return _selectedLogFile; }
            set
            {
                _selectedLogFile = value;
                RaisePropertyChanged(nameof(SelectedLogFile));
                // Only the bare file name is kept, as listed by RefreshLogFiles, so it is joined
                // back onto the logging folder path here. Null, as when the selection is cleared,
                // empties the text instead of reading a file.
                LogText = value == null ? "" : File.ReadAllText(Path.Combine(CRLogging.LoggingFolderName, value));
            }
        }

        public string LogText
        {
            get { return _logText; }
            set { _logText = value; RaisePropertyChanged(nameof(LogText)); }
        }

        public ErrorLogs_View_ViewModel()
        {
            HeaderText = "Error Logs";
        }

        public void SetApp(CropRecordsApp app)
        {
            App = app;
            // The list stays empty until this first call fills it.
            RefreshLogFiles();
        }

        public ICommand RefreshCommand => new DelegateCommand(RefreshLogFiles);

        private void RefreshLogFiles()
        {
            // Clearing first keeps repeated refreshes from doubling entries. A missing folder then
            // leaves the list empty rather than throwing.
            LogFiles.Clear();
            if (!Directory.Exists(CRLogging.LoggingFolderName))
            {
                return;
            }
            foreach (var file in new DirectoryInfo(CRLogging.LoggingFolderName).GetFiles("crlog_*.txt").OrderByDescending(f => f.LastWriteTimeUtc))
            {
                LogFiles.Add(file.Name);
            }
        }
    }
}
