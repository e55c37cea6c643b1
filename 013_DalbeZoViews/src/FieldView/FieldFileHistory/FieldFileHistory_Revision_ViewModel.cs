/*
 * Holds the display text for one revision in a file's sync history and exposes it as bindable
 * string properties. A caller passes in the history record with its file, topic, farm, field and
 * user through SetFileSyncTopicHistory. That method stores the references and fills FileName,
 * RevisionDate, ModifiedBy, Operation, Sha1CheckSum and FileSize in one pass. Each setter raises
 * PropertyChanged with a literal name, so any binding picks up every value filled there.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsWPF;
using NLog.LayoutRenderers;

namespace DalbeZo.Views.FieldView.FieldFileHistory
{
    /// <summary>
    /// Revision_ViewModel
    ///     Who made the change
    ///     When was the change made
    ///     What was change (Add, Modify, Delete) - Text
    ///     SHA1 check sums of the revision
    /// </summary>
    [SRDITransient]
    public class FieldFileHistory_Revision_ViewModel : ViewModelBase
    {
        /// <summary>
        /// References kept from the last SetFileSyncTopicHistory call; of these, only the file is
        /// exposed, through FileSyncFile.
        /// </summary>
        private IFileSyncTopic fileSyncTopic;
        private IFileSyncFile fileSyncFile;
        private IFarm farm;
        private IField _field;
        private IClientDeviceUser clientDeviceUser;
        private IFileSyncTopicHistory fileSyncTopicHistory;

        public FieldFileHistory_Revision_ViewModel(FieldFileHistoryView_TabNavigator fieldFileHistoryViewTabNavigator)
        {
        }

        private string fileName = "";

        /// <summary>
        /// The setter raises PropertyChanged with a hard-coded name, so renaming this or any
        /// sibling property means updating the string too, or bindings stop refreshing.
        /// </summary>
        public string FileName
        {
            get => fileName;
            set
            {
                fileName = value;
                RaisePropertyChanged("FileName");
            }
        }

        private string revisionDate = "";

        public string RevisionDate
        {
            get => revisionDate;
            set
            {
                revisionDate = value;
                RaisePropertyChanged("RevisionDate");
            }
        }

        private string modifiedBy = "";

        public string ModifiedBy
        {
            get => modifiedBy;
            set
            {
                modifiedBy = value;
                RaisePropertyChanged("ModifiedBy");
            }
        }

        private string operation = "";

        public string Operation
        {
            get => operation;
            set
            {
                operation = value;
                RaisePropertyChanged("Operation");
            }
        }

        private string sha1CheckSum = "";

        public string Sha1CheckSum
        {
            get => sha1CheckSum;
            set
            {
                sha1CheckSum = value;
                RaisePropertyChanged("Sha1CheckSum");
            }
        }

        private string fileSize = "";

        public string FileSize
        {
            get => fileSize;
            set
            {
                fileSize = value;
                RaisePropertyChanged("FileSize");
            }
        }

        public IFileSyncFile FileSyncFile
        {
            get
            {
                return fileSyncFile;
            }
        }

        /// <summary>
        /// Both fileSyncFile and fileSyncTopicHistory are dereferenced below, so neither may be
        /// null; the other arguments are only stored.
        /// </summary>
        public void SetFileSyncTopicHistory(IClientDeviceUser clientDeviceUser, IFarm farm, IField field, IFileSyncTopic fileSyncTopic, IFileSyncFile fileSyncFile, IFileSyncTopicHistory fileSyncTopicHistory)
        {
            this.fileSyncTopic = fileSyncTopic;
            this.fileSyncFile = fileSyncFile;
            this.fileSyncTopicHistory = fileSyncTopicHistory;
            this.clientDeviceUser = clientDeviceUser;
            this.farm = farm;
            this._field = field;

            FileName = fileSyncFile.FileName;
            // MMM gives the month's abbreviated name in the current culture, followed by a
            // two-digit day and four-digit year, so the time of day is dropped.
            RevisionDate = fileSyncTopicHistory.OperationTimeStampDateTime.ToString("MMM dd, yyyy");
            ModifiedBy = fileSyncTopicHistory.ContactName;
            Operation = fileSyncTopicHistory.Operation;
            Sha1CheckSum = fileSyncTopicHistory.SHA1Checksum;
            // The raw byte count is converted to display text by the shared helper rather than
            // shown as a number.
            FileSize = CropRecordsPCL.Helper.BytesHelper.BytesToFileSizeString(fileSyncTopicHistory.FileSize);
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
