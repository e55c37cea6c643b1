/*
 * Lists which processes hold locks on files in two places: the field's synchronised folder and the
 * folder that contains the user database. SetApp must run first because it resolves the field
 * topic asynchronously through FieldManager.GKFieldTopic; until then the topic is null and only
 * the database folder is scanned. The run command resets ResultText to a "Running..." header. It
 * then appends what CheckDirectoryForLocks reports for each folder; that method walks the files
 * and asks FileUtil.WhoIsLocking about each one.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using CropRecordsWPF;

using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsClientDB.Files;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Reports;
using DalbeZo.Helper;

namespace DalbeZo.Views
{
    [SRDITransient]
    public class DiagnosticsFileLocks_ViewModel : ViewModelBase
    {

        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly CRDataContext _dataContext;

        // overrides
        public override Type WPFViewType()
        {
            return typeof(DiagnosticsFileLocks_View);
        }

        private string cropRecordsPath = "";
        private string _databasePath = "";
        public string DatabasePath
        {
            get { return _databasePath; }
            set { _databasePath = value; RaisePropertyChanged(nameof(DatabasePath)); RaisePropertyChanged(nameof(RunButtonEnabled)); }
        }


        public bool RunButtonEnabled => true;

        private string _resultText = "";
        public string ResultText
        {
            get { return _resultText; }
            set { _resultText = value; RaisePropertyChanged(nameof(ResultText)); }
        }

        private Field _Field;
        /// <summary>
        /// Null until SetApp has awaited the topic lookup; the run command checks it before it
        /// touches the field folder.
        /// </summary>
        private FileSyncTopicDesktop? _GKFieldTopic;

        public DiagnosticsFileLocks_ViewModel(ClientDeviceUser clientDeviceUser,
            CRDataContext dataContext)
        {
            _clientDeviceUser = clientDeviceUser;
            _dataContext = dataContext;

            HeaderText = "File Locks";
        }


        public async Task SetApp(CropRecordsApp app, Farm_Desktop farm, Field field)
        {
            this.App = app;

            _Field = field;

            string localappdatapath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            cropRecordsPath = System.IO.Path.Combine(localappdatapath, "CropRecords", "CropRecordsClient");

            _GKFieldTopic = await FieldManager.GKFieldTopic(_Field, farm, _clientDeviceUser);
        }


        #region Run Commands



        public ICommand RunFileLocksDiagnostics
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    ResultText = "Running...\n";

                    // Check GKFieldTopic
                    if(_GKFieldTopic != null)
                    {
                        // A folder is scanned only when the topic owns its folder path; otherwise
                        // nothing is added for the field.
                        if (_GKFieldTopic.FolderPathOwner)
                        {
                            string folderPath = _GKFieldTopic.FolderPath.ToString();
                            if (Directory.Exists(folderPath))
                            {
                                string resultString = CheckDirectoryForLocks(folderPath);
                                ResultText += resultString;
                            }
                            else
                            {
                                // A missing folder is reported in the output instead of being
                                // scanned.
                                ResultText += "\nGKFieldFolderPath does not exist " + folderPath;
                            }
                        }
                    }

                    // check the database folder
                    if(_dataContext.UserDBInfo != null)
                    {
                        string databaseFolderPath = Path.GetDirectoryName(_dataContext.UserDBInfo.UserDBPath);
                        // The database folder is scanned at its top level only, so files in its
                        // subfolders are not checked.
                        string resultString = CheckDirectoryForLocks(databaseFolderPath, false);
                        ResultText += resultString;
                    }
                });
            }
        }


        /// <summary>
        /// Builds one line per locked file in the form "path - name id,name id", joining every
        /// locking process with commas. For example, a file held by two processes yields "db.sqlite
        /// - app 412,svc 90". Files with no locks add nothing, so a folder with no locked files
        /// returns an empty string and ResultText keeps only the header.
        /// </summary>
        private string CheckDirectoryForLocks(string directoryPath, bool includeSubDirectories=true)
        {

            StringBuilder locksFoundBuilder = new StringBuilder();

            var iterator = DirectoryIterators.DirectoryAllFilesIterator(directoryPath, includeSubDirectories);
            foreach (var file in iterator)
            {
                var locks = FileUtil.WhoIsLocking(file);
                if (locks.Count > 0)
                {
                    var lockStrings = locks.Select(l => 
                                                $"{l.ProcessName} {l.Id}")
                                            .ToList();
                    var resultString = string.Join(",", lockStrings);
                    locksFoundBuilder.AppendLine($"{file} - {resultString}");
                }
            }

            return locksFoundBuilder.ToString();
        }
        #endregion // Run Commands



        #region IDisposable
        public override void Dispose()
        {
            
            base.Dispose();
        }
        #endregion
    }
}
