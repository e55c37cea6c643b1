/*
 * Models one file or folder as a node of a bindable tree, with selection, expansion, focus and
 * inline-rename state, plus commands that create, delete and rename items on disk. Renaming runs
 * in stages. RenameCommand seeds EditableName and sets IsEditing, and the next EditableName
 * assignment made while editing commits the change through RenameItem. Files are renamed together
 * with their companion set from TDExtensionHelper.GetFileSet, through MoveFileSet. Deleted items
 * go to the recycle bin. The folder and document icons are built once in the static constructor
 * and shared by all nodes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using CropRecordsWPF;

namespace DalbeZo.Views.FieldFileSelector
{
    public class FileSystemNode : ViewModelBase
    {
        /// <summary>
        /// Converts the two resource icons at 16 by 16 pixels into WPF ImageSources once per
        /// process; the Icon property picks one of them by IsDirectory.
        /// </summary>
        static FileSystemNode()
        {
            folderIcon =
            System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                new Icon(DalbeZo.Properties.Resources.Folder_2, new System.Drawing.Size(16, 16)).ToBitmap().GetHbitmap(),
                    IntPtr.Zero, Int32Rect.Empty,
                    System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            documentIcon =
            System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                new Icon(DalbeZo.Properties.Resources.Document, new System.Drawing.Size(16, 16)).ToBitmap().GetHbitmap(),
                IntPtr.Zero, Int32Rect.Empty,
                System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());

        }

        private bool isSelected;
        private bool _isSelectedSwatMap;
        private bool isExpanded;
        private ObservableCollection<FileSystemNode> children;
        private string filePath;

        private static ImageSource folderIcon;
        private static ImageSource documentIcon;

        public event EventHandler IsSelectedChanged;

        protected virtual void RaiseIsSelectedChanged(EventArgs e)
        {
            if (IsSelectedChanged != null) IsSelectedChanged(this, e);
        }

        public event EventHandler IsFocusedChanged;

        protected virtual void RaiseIsFocusedChanged(EventArgs e)
        {
            if (IsFocusedChanged != null) IsFocusedChanged(this, e);
        }


        #region properties
        public bool IsSelectedSwatMap
        {
            get { return _isSelectedSwatMap; }
            set
            {
                _isSelectedSwatMap = value;
                RaisePropertyChanged("IsSelectedSwatMap");
            }
        }

        /// <summary>
        /// Stores the path, the directory flag and checkability; ChildNodes stays null until it is
        /// assigned.
        /// </summary>
        public FileSystemNode(string filePath, bool isDirectory, bool isCheckable)
        {
            this.FilePath = filePath;
            this.IsDirectory = isDirectory;
            this.IsCheckable = isCheckable;
        }

        public ObservableCollection<FileSystemNode> ChildNodes
        {
            get => children;
            set
            {
                // The previous collection is passed to
                // ViewModelBase_Manager.ClearObservableCollection before the replacement is
                // registered with TrackForDisposal.
                if (children != null) ViewModelBase_Manager.ClearObservableCollection(children);
                children = value;
                TrackForDisposal(children);
            }
        }

        public string Name
        {
            get
            {
                // Returns the last path segment; for a path that ends in a separator, this is an
                // empty string.
                return System.IO.Path.GetFileName(this.FilePath);
            }
        }

        private string editableName;
        public string EditableName
        {
            get => editableName;
            set
            {
                // While editing, this assignment is the commit: the old editableName and the new
                // value go to RenameItem before the field changes. The isEditing field is cleared
                // directly, without notification, so a second assignment cannot rename again.
                if (IsEditing)
                {
                    isEditing = false;
                    RenameItem(editableName, value);
                }

                editableName = value;
                RaisePropertyChanged("EditableName");
            }
        }


        private bool editableNameIsFocused;
        public bool EditableNameIsFocused
        {
            get => editableNameIsFocused;
            set
            {
                editableNameIsFocused = value;
                RaisePropertyChanged("EditableNameIsFocused");
            }
        }


        private void RenameItem(string itemName, string newItemName)
        {
            // The new name must keep the extension recorded by RenameCommand; otherwise a message
            // is shown and nothing on disk is touched.
            var newNameExtension = System.IO.Path.GetExtension(newItemName);
            if (newNameExtension != preEditExtension)
            {
                MessageBox.Show("File extensions cannot be changed", "Rename", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            if (this.IsDirectory)
            {
                // A folder is moved to a sibling path with the new name, staying under the same
                // parent directory.
                System.IO.Directory.Move(this.FilePath, System.IO.Path.Combine(System.IO.Path.GetDirectoryName(this.FilePath), newItemName));
            }
            else
            {
                var directoryName = System.IO.Path.GetDirectoryName(this.FilePath);
                // Files are renamed as a set: the companion files of both the old and the new name
                // are looked up, and only the name roots, without extension, are swapped.
                var sourceFileSet = CropRecordsPCL.TD.TDExtensionHelper.GetFileSet(System.IO.Path.Combine(directoryName, itemName));
                var destinationFileSet = CropRecordsPCL.TD.TDExtensionHelper.GetFileSet(System.IO.Path.Combine(directoryName, newItemName));

                MoveFileSet(
                    System.IO.Path.GetFileNameWithoutExtension(itemName),
                    System.IO.Path.GetFileNameWithoutExtension(newItemName),
                    directoryName, directoryName,
                    sourceFileSet, destinationFileSet);
            }



        }

        /// <summary>
        /// Renames each file by replacing the root text in its name. For example, with root "map",
        /// "map.shp" becomes "new.shp". Only the first occurrence of the root in the name is replaced.
        /// </summary>
        public static void MoveFileSet(string currentFileNameRoot, string newFileNameRoot, string sourceDirectory, string destinationDirectory,
            List<string> sourceFileSet, List<string> destinationFileSet)
        {
            // Nothing needs doing when neither the directory nor the root changes.
            if (sourceDirectory == destinationDirectory && currentFileNameRoot == newFileNameRoot) return;

            // s holds the names the source files will get; e.g. swapping root "map" for "new"
            // turns "map.shp" and "map.dbf" into "new.shp" and "new.dbf". d holds the bare names
            // of the destination set.
            var s = new List<string>();
            foreach (var a in sourceFileSet)
            {
                s.Add(ReplaceRoot(Path.GetFileName(a), currentFileNameRoot, newFileNameRoot));
            }

            var d = new List<string>();
            foreach (var a in destinationFileSet)
            {
                d.Add(Path.GetFileName(a));
            }

            // Case sensitive intersection
            var caseSensitiveMatchCount = s.Intersect(d, StringComparer.InvariantCulture).Count();

            // Insensitive intersection
            var caseInsensitiveMatchCount = s.Intersect(d, StringComparer.InvariantCultureIgnoreCase).Count();

            bool mightOverwrite = false;
            // Within one directory only an exact-case clash counts, so a destination name that
            // differs from a new name only by case, as when renaming "map" to "Map", does not
            // prompt. Across directories, names that differ only by case also count as clashes.
            if (sourceDirectory == destinationDirectory)
            {
                if (caseSensitiveMatchCount != 0) { mightOverwrite = true; }
            }
            else
            {
                if (caseInsensitiveMatchCount > 0) { mightOverwrite = true; }
            }



            // The prompt appears only when a clash was found, and it defaults to Cancel; on
            // Cancel, no file is deleted or moved.
            if (!mightOverwrite || MessageBox.Show("This will overwrite existing files. Proceed?", "Overwrite", MessageBoxButton.OKCancel, MessageBoxImage.Warning, MessageBoxResult.Cancel) == MessageBoxResult.OK)
            {
                // NOTE: Case-Preserving FileSystems need to delete first
                if (mightOverwrite)
                {
                    foreach (var destinationFile in destinationFileSet)
                    {
                        Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(destinationFile, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                    }
                }


                // Each source file keeps its own name with only the root swapped, and is placed in
                // the destination directory.
                foreach (var sourceFile in sourceFileSet)
                {
                    var filename = Path.GetFileName(sourceFile);
                    var newFilename = Path.Combine(destinationDirectory, ReplaceRoot(filename, currentFileNameRoot, newFileNameRoot));

                    File.Move(sourceFile, newFilename);
                }
            }

        }

        private static string ReplaceRoot(string fileName, string currentFileNameRoot, string newFileNameRoot)
        {
            // Uses an ordinal, case-sensitive search; a name without the root comes back
            // unchanged, e.g. root "map" leaves "field.shp" as it is.
            var index = fileName.IndexOf(currentFileNameRoot, StringComparison.Ordinal);
            if (index < 0) return fileName;
            return fileName.Remove(index, currentFileNameRoot.Length).Insert(index, newFileNameRoot);
        }


        private bool isEditing;
        private string preEditExtension;
        public bool IsEditing
        {
            get => isEditing;
            set
            {
                isEditing = value;
                RaisePropertyChanged("IsEditing");

                // if this item is being changed, we need to
                // force the focus to the textbox
                if (IsEditing)
                {
                    // Setting false between two trues makes the flag change to true on every edit,
                    // because a value-change callback such as FocusExtension's only focuses on a
                    // transition to true.
                    EditableNameIsFocused = true;
                    EditableNameIsFocused = false;
                    EditableNameIsFocused = true;
                }


            }
        }

        public ImageSource Icon
        {
            get
            {
                if (IsDirectory)
                    return folderIcon;
                else
                    return documentIcon;
            }
        }

        public string FilePath { get => filePath; set => filePath = value; }

        /// <summary>
        /// A folder node returns its own path and a file node returns its parent folder, e.g.
        /// maps\a.shp gives maps.
        /// </summary>
        public string DropOnDirectoryName { get => this.IsDirectory ? FilePath : Path.GetDirectoryName(FilePath); }

        public uint Opacity { get; set; }
        public bool IsDirectory { get; set; }

        private bool isCheckable;
        public bool IsCheckable { get => isCheckable;
            set {
                isCheckable = value;
                RaisePropertyChanged("IsCheckable");
            }
        }

        private bool isFocused;
        public bool IsFocused
        {
            get => isFocused;
            set
            {
                isFocused = value;
                RaisePropertyChanged("IsFocused");
                // Unlike IsSelected, this notifies and raises IsFocusedChanged on every
                // assignment, even when the value is unchanged.
                RaiseIsFocusedChanged(new EventArgs());
            }
        }

        public bool IsSelected
        {
            get => isSelected;
            set
            {
                // Only a real change notifies and raises IsSelectedChanged, so assigning the same
                // value again is silent.
                if (isSelected != value)
                {
                    isSelected = value;
                    RaisePropertyChanged("IsSelected");
                    RaiseIsSelectedChanged(new EventArgs());
                }
            }
        }

        public bool IsExpanded
        {
            get => isExpanded;
            set
            {
                isExpanded = value;
                RaisePropertyChanged("IsExpanded");
            }
        }
        #endregion properties


        #region commands

        public ICommand CreateNewFolderCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    string directoryName;
                    if (IsDirectory)
                    {
                        directoryName = FilePath;
                    }
                    else
                    {
                        directoryName = System.IO.Path.GetDirectoryName(FilePath);
                    }

                    // Picks the first free name: "New folder", then "New folder (1)", "New folder
                    // (2)" and so on, each built from the base name.
                    var newDirectoryName = System.IO.Path.Combine(directoryName, "New folder");
                    var newDirectoryNameNext = newDirectoryName;

                    var counter = 1;
                    while (System.IO.Directory.Exists(newDirectoryNameNext))
                    {
                        newDirectoryNameNext = $"{newDirectoryName} ({counter++})";
                    }

                    System.IO.Directory.CreateDirectory(newDirectoryNameNext);
                });
            }
        }

        public ICommand DeleteCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    var fileType = IsDirectory ? "Folder" : "File";

                    // Only Yes deletes. A folder goes to the recycle bin as a whole; a file goes
                    // together with every companion file GetFileSet returns for it.
                    if (MessageBox.Show($"Delete\"{FilePath}\"?", $"Delete {fileType}", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        if (IsDirectory)
                        {
                            Microsoft.VisualBasic.FileIO.FileSystem.DeleteDirectory(FilePath,
                                   Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs,
                                   Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                        }
                        else
                        {
                            var fileSet = CropRecordsPCL.TD.TDExtensionHelper.GetFileSet(FilePath);

                            foreach (var file in fileSet)
                            {
                                Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(file,
                                Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs,
                                Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                            }
                        }
                    }
                });
            }
        }

        public ICommand RenameCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // EditableName is seeded while IsEditing is still false, so this assignment
                    // does not trigger a rename. The extension recorded here is the one RenameItem
                    // later requires the new name to keep.
                    EditableName = System.IO.Path.GetFileName(filePath);
                    IsEditing = true;
                    preEditExtension = Path.GetExtension(FilePath);
                });
            }
        }

        public ICommand LostFocusCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Once editing mode ends, later EditableName assignments only store the text
                    // and rename nothing.
                    IsEditing = false;
                });
            }
        }


        #endregion commands


    }
}
