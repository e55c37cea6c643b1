/*
 * Copies files from a source folder into a destination folder when their names match any line of a
 * filter text. The two folder paths are bound properties whose setters save them to application
 * settings, so they reload on the next construction. The copy command checks both folders, finds
 * matching names, copies on a background task and builds a log string, which appears in ErrorText
 * once the task ends. A file already present at the destination is counted and left in place,
 * never overwritten.
 */
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;

namespace DalbeZo.Views.Tools
{
    public class FilteredFileCopy_View_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(FilteredFileCopy_View);
        }

        public FilteredFileCopy_View_ViewModel()
        {
            HeaderText = "Copy Files";
            // Assigning through the setters also writes the values back to the settings and saves
            // them during construction.
            SourceDirectoryPath = Properties.Settings.Default.FilteredFileCopySourcePath;
            DestinationDirectoryPath = Properties.Settings.Default.FilteredFileCopyDestinationPath;
        }

        /// <summary>
        /// Every assignment persists the path at once, whether it comes from the folder dialog or
        /// from typing in a bound text box.
        /// </summary>
        public string SourceDirectoryPath { get { return _sourceDirectoryPath; } set { _sourceDirectoryPath = value; RaisePropertyChanged("SourceDirectoryPath"); Properties.Settings.Default.FilteredFileCopySourcePath = _sourceDirectoryPath; Properties.Settings.Default.Save(); } }
        public string DestinationDirectoryPath { get { return _destinationDirectoryPath; } set { _destinationDirectoryPath = value; RaisePropertyChanged("DestinationDirectoryPath"); Properties.Settings.Default.FilteredFileCopyDestinationPath = _destinationDirectoryPath; Properties.Settings.Default.Save(); } }
        public string FilterText { get { return _filterText; } set { _filterText = value; RaisePropertyChanged("FilterText"); } }
        public string ErrorText { get { return _errorText; } set { _errorText = value; RaisePropertyChanged("ErrorText"); } }
        public bool CopyFilesButtonEnabled { get { return _copyFilesButtonEnabled; } set { _copyFilesButtonEnabled = value; RaisePropertyChanged("CopyFilesButtonEnabled"); } }

        private string _sourceDirectoryPath = "";
        private string _destinationDirectoryPath = "";
        private string _filterText = "";
        private string _errorText = "";
        private bool _copyFilesButtonEnabled = true;

        public void SetApp(CropRecordsApp app)
        {
            App = app;
        }

        ICommand selectSourceDirectoryCommand;
        public ICommand SelectSourceDirectoryCommand
        {
            get
            {
                return selectSourceDirectoryCommand ?? (selectSourceDirectoryCommand = new DelegateCommand(SelectSourceDirectoryAction));
            }
        }
        private void SelectSourceDirectoryAction()
        {
            using (var dlg = new System.Windows.Forms.FolderBrowserDialog())
            {
                dlg.SelectedPath = "";
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    SourceDirectoryPath = dlg.SelectedPath;
                }
            }
        }

        ICommand selectDestinationDirectoryCommand;
        public ICommand SelectDestinationDirectoryCommand
        {
            get
            {
                return selectDestinationDirectoryCommand ?? (selectDestinationDirectoryCommand = new DelegateCommand(SelectDestinationDirectoryAction));
            }
        }
        private void SelectDestinationDirectoryAction()
        {
            using (var dlg = new System.Windows.Forms.FolderBrowserDialog())
            {
                dlg.SelectedPath = "";
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    DestinationDirectoryPath = dlg.SelectedPath;
                }
            }
        }

        ICommand copyFilesCommand;
        public ICommand CopyFilesCommand
        {
            get
            {
                return copyFilesCommand ?? (copyFilesCommand = new DelegateCommand(CopyFilesAction));
            }
        }
        private void CopyFilesAction()
        {
            // ErrorText doubles as the status log. It shows this message during the copy and is
            // then replaced in full by the continuation.
            ErrorText = "Copying Files";
            CopyFilesButtonEnabled = false;
            // The task captures newErrorText and the continuation reads it. ContinueWith runs only
            // after the task completes, so the two never use it at the same time.
            var newErrorText = "";
            System.Threading.Tasks.Task.Run(() =>
            {
                var hasError = false;
                // All four checks run before the copy is abandoned, so one run can report both a
                // source problem and a destination problem.
                if (_sourceDirectoryPath == "")
                {
                    newErrorText += Environment.NewLine + "Error: Source directory not specified";
                    hasError = true;
                }
                else if (!System.IO.Directory.Exists(_sourceDirectoryPath))
                {
                    newErrorText += Environment.NewLine + "Error: Source directory does not exist";
                    hasError = true;
                }

                if (_destinationDirectoryPath == "")
                {
                    newErrorText += Environment.NewLine + "Error: Destination directory not specified";
                    hasError = true;
                }
                else if (!System.IO.Directory.Exists(_destinationDirectoryPath))
                {
                    newErrorText += Environment.NewLine + "Error: Destination directory does not exist";
                    hasError = true;
                }

                if (!hasError)
                {
                    // An empty or blank filter yields no terms, so nothing matches and the log
                    // ends with "Copied 0, Existing 0".
                    var sourcePaths = GetMatchingFiles();
                    var fileCopyCount = 0L;
                    var fileExistCount = 0L;
                    foreach (var sourcePath in sourcePaths)
                    {
                        var file = new FileInfo(sourcePath);
                        // The file is checked again because it may have been removed since it was
                        // listed; such files are skipped without a log line.
                        if (file.Exists)
                        {
                            var destinationPath = Path.Combine(_destinationDirectoryPath, file.Name);
                            // The destination path uses the source's bare file name, so any file
                            // of that name already there is counted as existing rather than
                            // copied.
                            if (File.Exists(destinationPath))
                            {
                                newErrorText += Environment.NewLine + string.Format("Already Exists - {0}", file.Name);
                                fileExistCount++;
                            }
                            else
                            {
                                // If a copy throws, the task faults and the loop stops. The lines
                                // logged so far still appear, without the summary, followed by the
                                // exception's base message from the continuation.
                                System.IO.File.Copy(sourcePath, destinationPath);
                                newErrorText += Environment.NewLine + string.Format("Copied - {0}", file.Name);
                                fileCopyCount++;
                            }
                        }
                    }

                    newErrorText += Environment.NewLine + Environment.NewLine + string.Format("Copied {0}, Existing {1}", fileCopyCount, fileExistCount);
                }
            }).ContinueWith(t =>
            {
                // This runs on the captured UI context and re-enables the button whether the task
                // succeeded or faulted.
                ErrorText = newErrorText + (t.IsFaulted ? Environment.NewLine + "Error: " + t.Exception.GetBaseException().Message : "");
                CopyFilesButtonEnabled = true;
            }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Returns full source paths in Directory.GetFiles order, from the top level only, each at
        /// most once.
        /// </summary>
        private List<string> GetMatchingFiles()
        {
            var files = new List<string>();
            // Splitting on newline alone leaves a trailing carriage return with Windows line
            // endings, and the Trim below removes it. For example, "IMG_01\r\nimg_02" gives the
            // terms IMG_01 and img_02, and GOPR_IMG_0123.JPG then matches the first.
            var searchTerms = _filterText.Split('\n');
            for (var i = 0; i < searchTerms.Length; i++)
            {
                searchTerms[i] = searchTerms[i].Trim();
            }

            // Blank lines are dropped because IndexOf with an empty term returns 0, which would
            // match every file.
            var searchTermsList = searchTerms.Where(t => t != "").ToList();
            var sourceFilePaths = Directory.GetFiles(_sourceDirectoryPath);
            for (var i = 0; i < sourceFilePaths.Length; i++)
            {
                var sourceFileName = sourceFilePaths[i];
                // The match is a case-insensitive substring test against the file name only. The
                // duplicate check is a linear scan.
                if (searchTermsList.Any(t => Path.GetFileName(sourceFileName).IndexOf(t, StringComparison.OrdinalIgnoreCase) >= 0) &&
                    !files.Any(t => t == sourceFileName))
                {
                    files.Add(sourceFileName);
                }
            }

            return files;
        }
    }
}
