/*
 * Holds one file entry from a field's sync topic history. SetApp copies the path, checksum and
 * size from a server record and turns the operation tick count into display text. CompareTo orders
 * entries by file path.
 */
using System;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;

namespace DalbeZo.Views.UserView.AdminSystemFarms.AdminFieldQualeVexDetails
{
    [SRDITransient]
    public class AdminFieldQualeVexDetails_TopicHistory_ViewModel : ViewModelBase, IComparable<AdminFieldQualeVexDetails_TopicHistory_ViewModel>
    {
        private ClientDeviceUser _clientDeviceUser;
        private MELLAREXServerConnection _srServerConnection;

        public override Type WPFViewType() => typeof(AdminFieldQualeVexDetails_TopicHistory_View);

        private string _filePath = "";
        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; RaisePropertyChanged("FilePath"); }
        }

        private string _sha1Checksum = "";
        public string Sha1Checksum
        {
            get { return _sha1Checksum; }
            set { _sha1Checksum = value; RaisePropertyChanged("Sha1Checksum"); }
        }

        private string _opTimeStamp = "";
        public string OpTimeStamp
        {
            get { return _opTimeStamp; }
            set { _opTimeStamp = value; RaisePropertyChanged("OpTimeStamp"); }
        }

        private long _fileSize = 0;
        public long FileSize
        {
            get { return _fileSize; }
            set { _fileSize = value; RaisePropertyChanged("FileSize"); }
        }


        /// <summary>
        /// Receives services from the container; SetApp supplies the data afterwards.
        /// </summary>
        public AdminFieldQualeVexDetails_TopicHistory_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
        {
            _clientDeviceUser = clientDeviceUser;
            _srServerConnection = serverConnection;
        }

        /// <summary>
        /// Each setter raises a change notification as its value arrives. OpTimeStamp is read as
        /// UTC ticks and shown without conversion to local time, as year-month-day digits followed
        /// by 24-hour time. A value of zero becomes an empty string rather than the year-one date.
        /// </summary>
        public void SetApp(CropRecordsApp app, QualeVexAdminGetFieldHistoryResult_FileSyncTopicHistory_DTO topicHistoryDto)
        {
            App = app;

            FilePath = topicHistoryDto.FilePath;
            Sha1Checksum = topicHistoryDto.Sha1Checksum;
            FileSize = topicHistoryDto.FileSize;
            OpTimeStamp = topicHistoryDto.OpTimeStamp == 0 ? "" : new DateTime(topicHistoryDto.OpTimeStamp, DateTimeKind.Utc).ToString("yyyyMMdd HH:mm:ss");
        }

        /// <summary>
        /// Uses a culture-sensitive string comparison of FilePath, so entries sort by path.
        /// </summary>
        public int CompareTo(AdminFieldQualeVexDetails_TopicHistory_ViewModel? other)
        {
            return this.FilePath.CompareTo(other.FilePath);
        }
    }
}
