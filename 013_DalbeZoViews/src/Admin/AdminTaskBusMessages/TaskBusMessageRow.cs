/*
 * Bindable row holding one TaskBus message in the admin list. Every setter raises a change notice,
 * so grid cells update when the list view model rewrites Status, ErrorMessages or IsSelected after
 * a resend. Text fields start as empty strings rather than null.
 */
using System;
using CropRecordsWPF;

namespace DalbeZo.Views.Admin.AdminTaskBusMessages
{
    public class TaskBusMessageRow : ViewModelBase
    {
        /// <summary>
        /// This is the selection flag that the list view model counts for SelectedCount and reads
        /// to build the resend batch.
        /// </summary>
        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set { _isSelected = value; RaisePropertyChanged(nameof(IsSelected)); }
        }

        private Guid _taskID;
        public Guid TaskID
        {
            get => _taskID;
            set { _taskID = value; RaisePropertyChanged(nameof(TaskID)); }
        }

        private string _topic = "";
        public string Topic
        {
            get => _topic;
            set { _topic = value; RaisePropertyChanged(nameof(Topic)); }
        }

        private string _taskType = "";
        public string TaskType
        {
            get => _taskType;
            set { _taskType = value; RaisePropertyChanged(nameof(TaskType)); }
        }

        private string _status = "";
        public string Status
        {
            get => _status;
            set { _status = value; RaisePropertyChanged(nameof(Status)); }
        }

        private long _priority;
        public long Priority
        {
            get => _priority;
            set { _priority = value; RaisePropertyChanged(nameof(Priority)); }
        }

        private DateTime _requestTimeStamp;
        public DateTime RequestTimeStamp
        {
            get => _requestTimeStamp;
            set { _requestTimeStamp = value; RaisePropertyChanged(nameof(RequestTimeStamp)); }
        }

        /// <summary>
        /// Set apart from RequestTimeStamp; nothing in this class keeps the two values in step.
        /// </summary>
        private long _requestTimeStampTicks;
        public long RequestTimeStampTicks
        {
            get => _requestTimeStampTicks;
            set { _requestTimeStampTicks = value; RaisePropertyChanged(nameof(RequestTimeStampTicks)); }
        }

        private string _errorMessages = "";
        public string ErrorMessages
        {
            get => _errorMessages;
            set { _errorMessages = value; RaisePropertyChanged(nameof(ErrorMessages)); }
        }
    }
}
