/*
 * Backs the QualeVex details tab for one field and company. SetApp records the farm, field and
 * company IDs and starts a server history request. When the request returns, the field name, sync
 * topic ID, scheduler state and two last-check times are filled in, and a sorted list of file
 * entries is rebuilt from the topic history. Entry rows come from the service provider rather than
 * plain construction. A command copies the topic ID to the clipboard.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Documents;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.UserView.AdminSystemFarms.AdminFieldQualeVexDetails
{
    [SRDITransient]
    public class AdminFieldQualeVexDetails_ViewModel : ViewModelBase
    {
        private ClientDeviceUser _clientDeviceUser;
        private MELLAREXServerConnection _srServerConnection;
        private Guid _farmID = Guid.Empty;
        private Guid _fieldID = Guid.Empty;
        private string _fieldName = "";
        /// <summary>
        /// Exposed only as text through FileSyncTopicID, and stays Guid.Empty until a load
        /// succeeds.
        /// </summary>
        private Guid _fileSyncTopicID = Guid.Empty;
        private Guid _companyID = Guid.Empty;
        private string _lastTimeAutoChecked = "";
        private string _lastTimeAutoCheckSucceeded = "";
        private bool _fieldSchedulerDisabled = false;
        private readonly IServiceProvider _serviceProvider;

        public BindingList<AdminFieldQualeVexDetails_TopicHistory_ViewModel> TopicHistories
        {
            get; set;
        } = new BindingList<AdminFieldQualeVexDetails_TopicHistory_ViewModel>();

        public override Type WPFViewType() => typeof(AdminFieldQualeVexDetails_View);

        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; RaisePropertyChanged("FieldName"); }
        }

        public string FileSyncTopicID
        {
            get { return _fileSyncTopicID.ToString(); }
        }

        public bool FieldSchedulerDisabled
        {
            get { return _fieldSchedulerDisabled; }
            set { _fieldSchedulerDisabled = value; RaisePropertyChanged("FieldSchedulerDisabled"); }
        }

        public string LastTimeAutoChecked
        {
            get { return _lastTimeAutoChecked; }
            set { _lastTimeAutoChecked = value; RaisePropertyChanged("LastTimeAutoChecked"); }
        }

        public string LastTimeAutoCheckSucceeded
        {
            get { return _lastTimeAutoCheckSucceeded; }
            set { _lastTimeAutoCheckSucceeded = value; RaisePropertyChanged("LastTimeAutoCheckSucceeded"); }
        }


        public AdminFieldQualeVexDetails_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, IServiceProvider serviceProvider)
        {
            _clientDeviceUser = clientDeviceUser;
            _srServerConnection = serverConnection;
            _serviceProvider = serviceProvider;

            HeaderText = "QualeVex Details";
        }

        /// <summary>
        /// Call this on the UI thread, because the load started here schedules its result handling
        /// on the current synchronization context. The header changes from the constructor's text
        /// to a short one, and changes again to include the field name once data arrives.
        /// </summary>
        public void SetApp(CropRecordsApp app, Guid farmID, Guid fieldID, Guid companyID)
        {
            App = app;

            _farmID = farmID; _fieldID = fieldID; _companyID = companyID;

            HeaderText = "QualeVex";

            LoadData();
        }

        public void LoadData()
        {
            GetFieldQualeVexDetails();
        }



        /// <summary>
        /// The request runs on the thread pool, and the continuation applies every change on the
        /// captured context. A failed or null response leaves all displayed values and the list
        /// unchanged.
        /// </summary>
        public void GetFieldQualeVexDetails()
        {
            QualeVexAdminGetFieldHistoryResultDTO? fieldQualeVexHistory = null; ;
            Task.Run(async () =>
            {
                fieldQualeVexHistory = await QualeVexAdminGetFieldHistory.GetQualeVexAdminFieldHistory(_srServerConnection, _fieldID, _farmID, _companyID);
            }).ContinueWith((t) =>
            {
                if (fieldQualeVexHistory != null)
                {
                    FieldName = fieldQualeVexHistory.FieldName;

                    HeaderText = "QualeVex " + FieldName;

                    _fileSyncTopicID = fieldQualeVexHistory.FileSyncTopicID;
                    // FileSyncTopicID has no setter, so the change is announced here after the
                    // field is written.
                    RaisePropertyChanged("FileSyncTopicID");

                    FieldSchedulerDisabled = fieldQualeVexHistory.FieldSchedulerConfig.Disabled;

                    // Scheduler times are UTC ticks shown as year-month-day digits and 24-hour
                    // time, without local conversion. A value of zero shows as an empty string.
                    LastTimeAutoChecked = fieldQualeVexHistory.FieldSchedulerConfig.LastTimeAuthCheckedTicks == 0 ? "" : new DateTime(fieldQualeVexHistory.FieldSchedulerConfig.LastTimeAuthCheckedTicks, DateTimeKind.Utc).ToString("yyyyMMdd HH:mm:ss");
                    LastTimeAutoCheckSucceeded = fieldQualeVexHistory.FieldSchedulerConfig.LastTimeAuthCheckSucceededTicks == 0 ? "" : new DateTime(fieldQualeVexHistory.FieldSchedulerConfig.LastTimeAuthCheckSucceededTicks, DateTimeKind.Utc).ToString("yyyyMMdd HH:mm:ss");

                    this.TopicHistories.ClearBindingList<AdminFieldQualeVexDetails_TopicHistory_ViewModel>();
                    foreach (var topicHistoryDto in fieldQualeVexHistory.FileSyncTopicHistories)
                    {
                        // Keeps only active, non-deleted file entries, and skips directories and
                        // names ending in the two listed suffixes. EndsWith is case-sensitive
                        // here, so other casings of those suffixes pass the filter.
                        if (topicHistoryDto.Active && topicHistoryDto.Operation != "Delete" && !topicHistoryDto.IsDirectory && !topicHistoryDto.FileName.EndsWith(".gdw") && !topicHistoryDto.FileName.EndsWith(".COL_TAB"))
                        {
                            // Each row is resolved from the container so it gets its constructor
                            // services. GetRequiredService throws if the type is not registered.
                            AdminFieldQualeVexDetails_TopicHistory_ViewModel viewmodel = _serviceProvider.GetRequiredService<AdminFieldQualeVexDetails_TopicHistory_ViewModel>();
                            viewmodel.SetApp(App, topicHistoryDto);
                            TopicHistories.Add(viewmodel);
                        }
                    }

                    // Entries are ordered once all have been added; rows compare by file path.
                    BindingListHelper.Sort(TopicHistories);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Copies the current topic ID text. Clipboard exceptions are caught and discarded.
        /// </summary>
        public ICommand CopyFileSyncTopicIDToClipBoardCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    try
                    {
                        System.Windows.Clipboard.SetDataObject(FileSyncTopicID.ToString());
                    }
                    catch (Exception ee)
                    {
                    }
                });
            }
        }

    }
}
