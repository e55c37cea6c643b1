/*
 * Mirrors one file upload's progress for display, the same way the download view model does.
 * SetCRFileUploadStatus stores the status object, subscribes to OnChanged and refreshes once. Each
 * later change copies the source path, file name, status text and formatted uploaded byte count
 * again. Dispose unsubscribes so the status object no longer reaches this view model.
 */
using CropRecordsPCL;
using System.IO;
using System.Windows.Input;
using CropRecordsWPF;
using CropRecordsPCL.Helper;
using CropRecordsPCL.FileDownloads;
using CropRecordsPCL.Models;

namespace DalbeZo.Views.FileUpload
{
    public class FileUpload_View_ViewModel : ViewModelBase
    {
        private string _fileName = "";
        private string _filePath = "";

        private string _status = "";
        private string _bytesUploaded = "";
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
        
        public string BytesUploaded
        {
            get
            {
                return _bytesUploaded;
            }
            set
            {
                _bytesUploaded = value;
                RaisePropertyChanged("BytesUploaded");
            }
        }
        /// <summary>
        /// Null until SetCRFileUploadStatus runs; Dispose checks for that before unsubscribing.
        /// </summary>
        CRFileUploadStatus crFileUploadStatus;
        /// <summary>
        /// Each call adds a handler, so it is meant to be called once per instance.
        /// </summary>
        public void SetCRFileUploadStatus(CropRecordsApp app, CRFileUploadStatus crFileUploadStatus)
        {
            this.App = app;
            this.crFileUploadStatus = crFileUploadStatus;
            this.crFileUploadStatus.OnChanged += CrFileUploadStatus_OnChanged;
            RefreshStatus();
        }
        private void RefreshStatus()
        {
            FilePath = this.crFileUploadStatus.SourceFileName;
            FileName = System.IO.Path.GetFileName(this.crFileUploadStatus.SourceFileName);

            // Complete takes precedence over Errors, so an upload flagged both ways shows
            // "Complete"; any other state gives text starting with "Uploading".
            string status = this.crFileUploadStatus.Complete ? "Complete" : this.crFileUploadStatus.Errors ? "Failed" : $"Uploading {this.crFileUploadStatus}%";

            // Assigned only on change so the same text is not announced again; the other three
            // properties are set on every refresh.
            if (status != this._status)
            {
                Status = status;
            }

            BytesUploaded = BytesHelper.BytesToString(this.crFileUploadStatus.BytesUploaded);

        }

        /// <summary>
        /// Each OnChanged event takes a fresh snapshot of the whole status.
        /// </summary>
        private void CrFileUploadStatus_OnChanged()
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
            if (this.crFileUploadStatus != null)
            {
                this.crFileUploadStatus.OnChanged -= CrFileUploadStatus_OnChanged;
            }

            base.Dispose();
        }
    }
}
