/*
 * Backs one row of the file-sync browser, holding a file or folder's name, path, and existence and
 * deletion flags, and raising a change notification on every set so the view updates. The parent
 * list view model fills these properties, calls SetParent, and sorts rows with CompareTo so
 * folders come before files. The row's navigate command either asks the parent to open the folder
 * or launches the file in the system viewer, showing a message when the file is missing on disk.
 */
using DalbeZo.Helper;
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.FileSync;
using CropRecordsWPF;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.User_FileSync_View
{
    [CropRecordsPCL.SRDITransient]
    public class FileSync_FileBrowser_Row_ViewModel : ViewModelBase, IComparable<FileSync_FileBrowser_Row_ViewModel>
    {
        private FileHelper fileHelper;
        /// <summary>
        /// Set through SetParent after construction; a folder row's navigate command calls
        /// NavigateToPath on it, so SetParent must run before that command fires on a folder row.
        /// </summary>
        private FileSync_FileBrowser_View_ViewModel? _parentViewModel = null;

        private String _fileName = "";
        private String _filePath = "";
        private Boolean _isDirectory;
        private Boolean _fileExists;
        private Boolean _deleted;

        /// <summary>
        /// Only the file helper comes in here; all display data arrives later through the property
        /// setters.
        /// </summary>
        public FileSync_FileBrowser_Row_ViewModel(FileHelper fileHelper)
        {
            this.fileHelper = fileHelper;
        }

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

        public bool IsDirectory
        {
            get
            {
                return _isDirectory;
            }

            set
            {
                _isDirectory = value;
                RaisePropertyChanged("IsDirectory");
            }
        }

        public bool FileExists
        {
            get
            {
                return _fileExists;
            }

            set
            {
                _fileExists = value;
                RaisePropertyChanged("FileExists");
            }
        }

        public bool Deleted
        {
            get
            {
                return _deleted;
            }

            set
            {
                _deleted = value;
                RaisePropertyChanged("Deleted");
            }
        }

        public void SetParent(FileSync_FileBrowser_View_ViewModel parentViewModel)
        {
            this._parentViewModel = parentViewModel;
        }

        /// <summary>
        /// Folders sort ahead of files, and rows of the same kind sort by name through
        /// StringLogicalComparer. For a folder against a file, true.CompareTo(false) is 1 and
        /// negating it gives -1, so the folder comes first; a file against a folder gives +1.
        /// </summary>
        public int CompareTo(FileSync_FileBrowser_Row_ViewModel other)
        {
            //Always show directory on top of files
            if(IsDirectory != other.IsDirectory)
            {
                //reverse the sort
                return (-1) * IsDirectory.CompareTo(other.IsDirectory);
            }
            else
            {
                return StringLogicalComparer.Compare(_fileName, other.FileName);
            }
        }

        private ICommand? navigateCommand;

        public ICommand NavigateCommand
        {
            get
            {
                // Created on first read and reused afterwards, so the binding always gets the same
                // command instance.
                return navigateCommand ?? (navigateCommand = new DelegateCommand(NavigateButtonPressed));
            }
        }

        private void NavigateButtonPressed()
        {
            if (_isDirectory == true)
            {
                //Drill further down
                _parentViewModel.NavigateToPath(_filePath);
            }
            else
            {
                // Existence is checked on disk at the moment of the press, not taken from the
                // FileExists flag set when the row was built.
                if (System.IO.File.Exists(_filePath) == true)
                {
                    //Open this file in the default viewer
                    fileHelper.LaunchFileWithSystemViewer(_filePath);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("File Does Not Exist");
                }
            }
        }
    }
}
