/*
 * Mirrors one file download's progress for display. SetCRFileDownloadStatus stores the status
 * object, subscribes to its OnChanged event and takes a first snapshot. Each later change event
 * re-runs RefreshStatus, which copies the destination path, file name, a status word and a
 * formatted byte count into bindable strings. Dispose removes the subscription, so the status
 * object stops calling back into a discarded view model.
 */
using CropRecordsPCL;
using System.Windows.Input;
using CropRecordsWPF;
using CropRecordsPCL.Helper;
using CropRecordsPCL.FileDownloads;
using System.IO;

namespace DalbeZo.Views.FileDownload
{
    public class FileDownload_View_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Null until SetCRFileDownloadStatus runs; Dispose checks for that.
        /// </summary>
        private CRFileDownloadStatus crFileDownloadStatus;
        private string _fileName = "";
        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                _fileName = value;
                RaisePropertyChanged("FileName");
            }
        }
        private string _filePath = "";
        public string FilePath
        {
            get
            {
                return _filePath;
            }
            set
            {
                _filePath = value;
                RaisePropertyChanged("FilePath");
            }
        }
        private string _status = "";
        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
                RaisePropertyChanged("Status");
            }
        }
        private string _bytesDownloaded = "";
        public string BytesDownloaded
        {
            get
            {
                return _bytesDownloaded;
            }
            set
            {
                _bytesDownloaded = value;
                RaisePropertyChanged("BytesDownloaded");
            }
        }
        /// <summary>
        /// Each call adds another OnChanged handler, and Dispose removes only one, so this is meant
        /// to be called once per instance.
        /// </summary>
        public void SetCRFileDownloadStatus(CropRecordsApp app, CRFileDownloadStatus crFileDownloadStatus)
        {
            this.App = app;
            this.crFileDownloadStatus = crFileDownloadStatus;
            this.crFileDownloadStatus.OnChanged += CrFileDownloadStatus_OnChanged;
            RefreshStatus();
        }
        private void RefreshStatus()
        {
            FilePath = this.crFileDownloadStatus.DestinationFileName;
            // Only the last path segment is shown; for example, a destination of
            // C:\Data\report.csv gives report.csv.
            FileName = System.IO.Path.GetFileName(this.crFileDownloadStatus.DestinationFileName);
            string status = "";
            // Errors is shown as "Failed", and any state not listed leaves the status text empty.
            switch(this.crFileDownloadStatus.Status)
            {
                case CRFileDownloadStatusEnum.Downloading:
                    status = "Downloading";
                    break;
                case CRFileDownloadStatusEnum.Done:
                    status = "Done";
                    break;
                case CRFileDownloadStatusEnum.Errors:
                    status = "Failed";
                    break;
                case CRFileDownloadStatusEnum.Processing:
                    status = "Processing";
                    break;
                default:
                    status = "";
                    break;
            }

            // Status is assigned only when the word changes, so repeated progress events do not
            // re-announce it; the path, name and byte count are assigned again on every call.
            if (status != this._status)
            {
                Status = status;
            }
           
            BytesDownloaded = BytesHelper.BytesToString(this.crFileDownloadStatus.BytesDownloaded);
         
        }

        private void CrFileDownloadStatus_OnChanged()
        {
            RefreshStatus();
        }

        public ICommand CancelCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {

                });
            }
        }
        public override void Dispose()
        {
            // The status object is still null if the view model is disposed before
            // SetCRFileDownloadStatus runs.
            if (this.crFileDownloadStatus != null)
            {
                this.crFileDownloadStatus.OnChanged -= CrFileDownloadStatus_OnChanged;
            }

            base.Dispose();
        }
    }
}
