/*
 * A view model for one image attached to a note, wrapping a NoteFile record and exposing the local
 * path of its file for display. The constructor resolves FilePath only when the file reference
 * exists in the database; otherwise the path stays empty. Delete asks for confirmation, deletes
 * the record and has the parent note view model drop this entry. View passes this entry to the
 * parent. The rotate commands replace the record's file reference with a rotated one, save it and
 * point FilePath at the new file. Each command getter builds a new command on every access.
 */
using CropRecordsClientDB;

using System;
using System.Windows.Input;
using CropRecordsWPF;
using CropRecordsClientDB_Standard;
using System.Windows.Forms;


namespace DalbeZo.Views.Observations.WeedObservationEditorWPF
{
    public class WeedObservationEditor2_NoteFile_ViewModel : ViewModelBase
    {
        public NoteFile NoteFile { get; set; }
        /// <summary>
        /// Returns Guid.Empty when no record is attached.
        /// </summary>
        public Guid NoteFileID { get { if (NoteFile != null) return NoteFile.NoteFileID; else return Guid.Empty; } }

        private WeedObservationEditor2_Note_ViewModel _ParentViewModel = null;

        private string _filePath = "";
        public string FilePath
        {
            get { return _filePath; }
            set {
                // Unlike SetProperty, this raises the change notification on every set, even when
                // the value is unchanged.
                _filePath = value;
                RaisePropertyChanged("FilePath");
            }
        }

        private Guid _fileReferenceId = Guid.Empty;
        public Guid FileReferenceID
        {
            get { return _fileReferenceId; }
            set { SetProperty(ref _fileReferenceId, value, () => FileReferenceID); }
        }

        public WeedObservationEditor2_NoteFile_ViewModel(WeedObservationEditor2_Note_ViewModel parentViewModel, NoteFile notefile)
        {
            NoteFile = notefile;
            _ParentViewModel = parentViewModel;
            // Both notefile and its FileReference are dereferenced here, so neither may be null.
            CropRecordsClientDB.FileReference fileReference = notefile.FileReference;
            if (fileReference.ExistsInDatabase == true)
            {
                FilePath = FileReference_Manager.GetLocalFilePath(fileReference);
            }
        }


        /// <summary>
        /// Swaps only the record; FilePath and FileReferenceID are not recomputed.
        /// </summary>
        public void UpdateData(NoteFile notefile)
        {
            NoteFile = notefile;
        }

        public ICommand EditNoteFileCommand
        {
            get
            {
                // Runs an empty body, so invoking it changes nothing.
                return new DelegateCommand(async () =>
                {
                });
            }
        }
        public ICommand DeleteNoteFileCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Only Yes deletes. Any other answer leaves both the record and the parent's
                    // list unchanged.
                    DialogResult result = System.Windows.Forms.MessageBox.Show("Are you sure you want to delete this image?", "Confirm Delete!", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        // The stored record is deleted first, then the parent removes this entry
                        // from its list.
                        NoteFile.Delete();
                        _ParentViewModel.RemoveNoteFile(this);
                    }
                });
            }
        }
        public ICommand ViewNoteFileCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    _ParentViewModel.ViewNoteFile(this);
                });
            }
        }
        public ICommand RotateLeftCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // A null result means no rotated reference came back, so the record and the
                    // path stay as they were.
                    CropRecordsClientDB.FileReference newFileReference = FileReference_Manager.RotateLeft(NoteFile.FileReference);
                    if (newFileReference != null)
                    {
                        // The record is saved with the new reference before FilePath changes, so
                        // the displayed image follows the stored one.
                        NoteFile.FileReference = newFileReference;
                        NoteFile.Save();
                        FilePath = FileReference_Manager.GetLocalFilePath(newFileReference);
                    }
                });
            }
        }
        public ICommand RotateRightCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Same steps as RotateLeftCommand, rotating the other way.
                    CropRecordsClientDB.FileReference newFileReference = FileReference_Manager.RotateRight(NoteFile.FileReference);
                    if (newFileReference != null)
                    {
                        NoteFile.FileReference = newFileReference;
                        NoteFile.Save();
                        FilePath = FileReference_Manager.GetLocalFilePath(newFileReference);
                    }
                });
            }
        }
    }
}
