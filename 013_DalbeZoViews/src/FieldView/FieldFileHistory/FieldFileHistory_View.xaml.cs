/*
 * Shows the revision history of one file synced for a field. Load stores the farm, field, topic
 * and an optional tracked file record. It sets the names, path and header text, and marks the file
 * as untracked when there is no record. It then fetches topic histories on a background task and
 * adds one row view model per history to Revisions, back on the captured synchronization context.
 * Dispose empties the list before the base cleanup runs.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System.ComponentModel;
using System.IO;
using System.Windows.Controls;

namespace DalbeZo.Views.FieldView.FieldFileHistory
{
    public partial class FieldFileHistory_View : UserControl
    {
        public FieldFileHistory_View()
        {
            InitializeComponent();
        }
    }

    [SRDITransient]
    public class FieldFileHistory_View_ViewModel : ViewModelBase
    {
        /// <summary>
        /// These are filled in by the constructor. The farm, field, topic and file below stay null
        /// until Load runs.
        /// </summary>
        private IClientDeviceUser _clientDeviceUser;
        private readonly IFileSyncTopicHistoryRepository _fileSyncTopicHistoryRepository;
        private readonly IServiceProvider _serviceProvider;

        private IFarm? _farm;
        private IField? _field;
        private IFileSyncTopic? _fileSyncTopic;
        private IFileSyncFile? _fileSyncFile;


        public override Type WPFViewType()
        {
            return typeof(FieldFileHistory_View);
        }

        private string _fieldName = "";
        public string FieldName
        {
            get { return _fieldName; }
            // The header is rebuilt from _field.FieldName rather than from the new value, so
            // setting this before Load throws.
            set
            {
                _fieldName = value;
                UpdateHeaderText(_field!.FieldName);
                RaisePropertyChanged("FieldName");
            }
        }

        private string _farmName = "";
        public string FarmName
        {
            get { return _farmName; }
            set
            {
                _farmName = value;
                RaisePropertyChanged("FarmName");
            }
        }

        private string _filePath = "";
        public string FilePath
        {
            get { return _filePath; }
            set
            {
                _filePath = value;
                RaisePropertyChanged("FilePath");
            }
        }

        public BindingList<FieldFileHistory_Revision_ViewModel> Revisions { get; set; } = new BindingList<FieldFileHistory_Revision_ViewModel>();

        private bool _notTracked;
        public bool NotTracked
        {
            get { return _notTracked; }
            set
            {
                _notTracked = value;
                RaisePropertyChanged("NotTracked");
            }
        }


        public FieldFileHistory_View_ViewModel(CropRecordsApp app, IClientDeviceUser clientDeviceUser, IFileSyncTopicHistoryRepository fileSyncTopicHistoryRepository, IServiceProvider serviceProvider) : base()
        {
            _serviceProvider = serviceProvider;
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _fileSyncTopicHistoryRepository = fileSyncTopicHistoryRepository;
        }

        public void Load(IFarm farm, IField field, IFileSyncTopic fileSyncTopic, IFileSyncFile? fileSyncFile, string filepath)
        {
            _farm = farm;
            _field = field;
            _fileSyncTopic = fileSyncTopic;
            _fileSyncFile = fileSyncFile;

            // The backing fields are set directly, so the FieldName setter's header update does
            // not replace the file-name header chosen below.
            _fieldName = field.FieldName;
            RaisePropertyChanged("FieldName");
            _farmName = farm.FarmName;
            RaisePropertyChanged("FarmName");
            if (fileSyncFile != null)
            {
                FilePath = fileSyncFile.FilePath.ToString();
                UpdateHeaderText(fileSyncFile.FileName);
            }
            else
            {
                // With no tracked record, the header comes from the given path, e.g.
                // "C:\data\north.shp" gives "History - north.shp".
                FilePath = filepath;
                UpdateHeaderText(System.IO.Path.GetFileName(filepath));
            }

            // When this is true, GetRevisions leaves the list empty.
            NotTracked = fileSyncFile == null;

            GetRevisions();
        }

        private void UpdateHeaderText(string fileName)
        {
            HeaderText = "History - " + fileName;
        }

        private void GetRevisions()
        {
            // Clearing first keeps a repeated Load from duplicating rows.
            ViewModelBase_Manager.ClearBindingList(Revisions);
            if (_fileSyncFile == null)
            {
                return;
            }

            List<IFileSyncTopicHistory>? topicHistories = null;
            // The continuation runs even if the fetch faulted; topicHistories then stays null and
            // nothing is added. TaskScheduler.FromCurrentSynchronizationContext throws if no
            // synchronization context exists, so Load has to be called on the UI thread. That is
            // also what makes the adds to Revisions run there.
            Task.Run(async () =>
            {
                topicHistories = await _fileSyncTopicHistoryRepository.FileSyncTopicHistories(_fileSyncFile!).ConfigureAwait(false);

            }).ContinueWith(_ =>
            {
                if (topicHistories == null)
                {
                    return;
                }
                foreach (var t in topicHistories)
                {
                    // Each row is a separate instance resolved from the service provider.
                    var revision = _serviceProvider.GetRequiredService<FieldFileHistory_Revision_ViewModel>();
                    revision.SetFileSyncTopicHistory(_clientDeviceUser, _farm!, _field!, _fileSyncTopic!, _fileSyncFile!, t);

                    Revisions.Add(revision);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public override void Dispose()
        {
            // The rows are cleared before the base class is disposed.
            ViewModelBase_Manager.ClearBindingList(Revisions);
            base.Dispose();
        }
    }
}
