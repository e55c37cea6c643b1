/*
 * Drives a folder browser over synced files: each assignment to CurrentFolderPath clears
 * FileBrowserRows and rebuilds it for that folder. The rebuild merges file records from the
 * file-sync repository with on-disk folders that have no record, sorts them with the row
 * CompareTo, and only then copies them into the bound list. SetApp takes the first top-level sync
 * directory reported by the sync client as both the start folder and the upper limit. The up
 * command walks toward that limit, and each row calls NavigateToPath to descend. Repository and
 * client calls block the calling thread until they finish.
 */
using CropRecordsClientDB;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsWPF;
using System.IO;
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.User_FileSync_View
{
    [CropRecordsPCL.SRDITransient]
    public class FileSync_FileBrowser_View_ViewModel : ViewModelBase
    {
        private readonly CRFileSyncClient _fileSyncClient;
        private IFileSyncFileRepository _fileSyncFileRepository;
        private readonly IServiceProvider _serviceProvider;
        private readonly ICRIO _crio;

        private Boolean _showDeletedItems = false;

        public override Type WPFViewType()
        {
            return typeof(FileSync_FileBrowser_View);
        }

        public Boolean ShowDeletedItems
        {
            get
            {
                return _showDeletedItems;
            }

            set
            {
                _showDeletedItems = value;
                OnPropertyChanged("ShowDeletedItems");
                // Assigning the property to itself reruns its setter, which rebuilds the rows so
                // the new deleted-items filter takes effect at once.
                CurrentFolderPath = CurrentFolderPath;
            }
        }

        public System.ComponentModel.BindingList<FileSync_FileBrowser_Row_ViewModel> FileBrowserRows { get; set; } = new System.ComponentModel.BindingList<FileSync_FileBrowser_Row_ViewModel>();

        private string currentFolderPath = "";
        /// <summary>
        /// The folder UpButtonPressed will not go above; only SetApp assigns it.
        /// </summary>
        private string topLevelFolderPath = "";

        public string CurrentFolderPath
        {
            get
            {
                return currentFolderPath;
            }

            set
            {
                currentFolderPath = value;
                OnPropertyChanged("CurrentFolderPath");

                // The rows are cleared before the new listing is gathered, so the view shows an
                // empty list while the rebuild runs.
                FileBrowserRows.Clear();

                CropRecordsPCL.Models.ICRDirectoryInfo dirInfo = _crio.Directory.GetDirectoryInfo(new CropRecordsPCL.Models.FilePathApp(currentFolderPath));

                // Rows are collected in this local list and added to the bound list only after
                // sorting, so the view receives them already in order.
                List<FileSync_FileBrowser_Row_ViewModel> fileBrowserRows = new List<FileSync_FileBrowser_Row_ViewModel>();
                //Files first
                var filesInTheFolder = _fileSyncFileRepository.GetImmediateSubFilesOfDirectory(new CropRecordsPCL.Models.FilePathApp(currentFolderPath)).GetAwaiter().GetResult();
                foreach (var imageRecord in filesInTheFolder)
                {
                    // Records flagged as deleted are skipped unless ShowDeletedItems is on.
                    if (imageRecord.Deleted == true && _showDeletedItems == false)
                        continue;

                    // Each row comes from the service provider and gets this view model as its
                    // parent, so its navigate command can call NavigateToPath.
                    FileSync_FileBrowser_Row_ViewModel fileRow = _serviceProvider.GetRequiredService<FileSync_FileBrowser_Row_ViewModel>();
                    fileRow.SetParent(this);

                    fileRow.FileName = imageRecord.FileName;
                    fileRow.FilePath = imageRecord.FilePath.ToString();
                    fileRow.IsDirectory = imageRecord.IsDirectory;
                    // FileExists reflects the disk at the time of the rebuild, checked as a folder
                    // or as a file depending on the record, so a record can show with FileExists
                    // false.
                    fileRow.FileExists = imageRecord.IsDirectory ? _crio.Directory.Exists(new CropRecordsPCL.Models.FilePathApp(fileRow.FilePath)) : 
                                        _crio.File.Exists(new CropRecordsPCL.Models.FilePathApp(fileRow.FilePath));
                    fileRow.Deleted = imageRecord.Deleted;

                    fileBrowserRows.Add(fileRow);
                }

                //Also find any directories that were not found in the database
                foreach (var dir in dirInfo.EnumerateDirectories())
                {
                    // A disk folder is skipped when any collected row already has its name,
                    // compared case-insensitively: a record named "Fields" hides a disk folder
                    // named "fields".
                    if (fileBrowserRows.Any(t => t.FileName.ToLower() == dir.Name.ToLower()) == true)
                        continue;

                    FileSync_FileBrowser_Row_ViewModel fileRow = _serviceProvider.GetRequiredService<FileSync_FileBrowser_Row_ViewModel>();
                    fileRow.SetParent(this);

                    fileRow.FileName = dir.Name;
                    fileRow.FilePath = dir.FullName.ToString();
                    fileRow.IsDirectory = true;
                    // These rows come from the disk listing itself, so they are marked as existing
                    // and not deleted.
                    fileRow.FileExists = true;
                    fileRow.Deleted = false;

                    fileBrowserRows.Add(fileRow);
                }

                //Do the sorting 
                fileBrowserRows.Sort();
                //Now actually build the object
                foreach (var fileRow in fileBrowserRows)
                {
                    FileBrowserRows.Add(fileRow);
                }
            }
        }

        public FileSync_FileBrowser_View_ViewModel(CRFileSyncClient fileSyncClient, CropRecordsApp app, 
            IFileSyncFileRepository fileSyncFileRepository,
            IServiceProvider serviceProvider, CropRecordsPCL.Models.ICRIO crio)
        {
            App = app;
            _fileSyncFileRepository = fileSyncFileRepository;
            _serviceProvider = serviceProvider;
            _crio = crio;
            this._fileSyncClient = fileSyncClient;

            HeaderText = "File Sync Files";
            
        }

        public void SetApp(Company company, IFileSyncService_IPCClient fileSyncService_Client)
        {
            FileBrowserRows.Clear();

            // The sync client is set up synchronously before it is asked for its top-level
            // directories.
            _fileSyncClient.Setup(null).Wait();

            List<FileSyncTopLevelDirectory> topLevelFileSyncDirectories = _fileSyncClient.GetTopLevelFileSyncDirectories().GetAwaiter().GetResult();
            if (topLevelFileSyncDirectories.Count > 0)
            {
                // Only the first entry in the returned list is browsed.
                FileSyncTopLevelDirectory topLevelDir = topLevelFileSyncDirectories[0];
                topLevelFolderPath = topLevelDir.DirectoryPath.ToString();
                CurrentFolderPath = topLevelFolderPath;
            }
            else
            {
                // With no top-level directory both paths end up empty, and the setter rebuilds the
                // rows for an empty path.
                CurrentFolderPath = "";
                topLevelFolderPath = "";
            }
        }

        private ICommand? upButtonCommand;

        public ICommand UpButtonCommand
        {
            get
            {
                return upButtonCommand ?? (upButtonCommand = new DelegateCommand(UpButtonPressed));
            }
        }

        private void UpButtonPressed()
        {
            // This is an exact string comparison, so the command stops only when the current path
            // equals the stored top-level path text.
            if (currentFolderPath != topLevelFolderPath)
            {
                // The parent folder's full path goes through the CurrentFolderPath setter, which
                // rebuilds the rows.
                DirectoryInfo? parentDirInfo = Directory.GetParent(currentFolderPath);
                CurrentFolderPath = parentDirInfo.FullName;
            }
        }

        public void NavigateToPath(String folderPath)
        {
            // Called by folder rows; it has the same effect as assigning CurrentFolderPath
            // directly.
            CurrentFolderPath = folderPath;
        }
    }
}
