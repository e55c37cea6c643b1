/*
 * View model for one file attached to an observation note. It resolves the file's local path once,
 * when it is constructed. When the user confirms a delete, it deletes the record and then asks the
 * parent note view model to drop this child. Only FileReferenceID raises change notification;
 * FilePath and NoteFile are plain properties that bindings will not see change.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.VRZones
{
    public class VRZoneObservationEditor_NoteFile_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts as Guid.Empty until a value is assigned through the property.
        /// </summary>
        private Guid _FileReferenceID = Guid.Empty;

        #region Public Properties

        /// <summary>
        /// Stays null when the file reference is not in the database.
        /// </summary>
        public string? FilePath { get; set; }

        public Guid FileReferenceID
        {
            get => _FileReferenceID;
            set => SetProperty(ref _FileReferenceID, value);
        }

        #endregion

        public NoteFile? NoteFile { get; set; }

        /// <summary>
        /// Returns Guid.Empty when there is no NoteFile, so callers do not have to check for null.
        /// </summary>
        public Guid NoteFileID
        {
            get {
                if (NoteFile != null) return NoteFile.NoteFileID;
                return Guid.Empty;
            }
        }

        #region Private Vars

        /// <summary>
        /// The owning note view model, which RemoveNoteFile is called on after a delete.
        /// </summary>
        private VRZoneObservationEditor_Note_ViewModel? _ParentViewModel;

        #endregion

        #region Constructor

        public VRZoneObservationEditor_NoteFile_ViewModel(VRZoneObservationEditor_Note_ViewModel parentViewModel, NoteFile notefile)
        {
            NoteFile = notefile;
            _ParentViewModel = parentViewModel;
            var filerow = notefile.FileReference;
            // The path is computed only here. Later calls to UpdateData replace NoteFile but leave
            // FilePath unchanged.
            if (filerow.ExistsInDatabase) FilePath = FileReference_Manager.GetLocalFilePath(filerow);
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Swaps the wrapped record without raising a change notification and without recomputing
        /// FilePath.
        /// </summary>
        public void UpdateData(NoteFile? notefile)
        {
            NoteFile = notefile;
        }

        #endregion

        #region Commands

        private ICommand? _EditNoteFileCommand;
        public ICommand EditNoteFileCommand
        {
            // The command is created on first access and cached, so every binding gets the same
            // instance.
            get { return _EditNoteFileCommand ?? (_EditNoteFileCommand = new DelegateCommand(EditNoteFile)); }
        }

        private void EditNoteFile()
        {
        }

        private ICommand? _DeleteNoteFileCommand;
        public ICommand DeleteNoteFileCommand
        {
            get { return _DeleteNoteFileCommand ?? (_DeleteNoteFileCommand = new DelegateCommand(DeleteNoteFile)); }
        }

        /// <summary>
        /// Uses the Windows Forms message box. Any answer other than Yes leaves the record and the
        /// parent list untouched.
        /// </summary>
        private void DeleteNoteFile()
        {

            var title = "Confirm Delete!";
            var message = "Are you sure you want to delete this image?";
            var result = System.Windows.Forms.MessageBox.Show(message, title, System.Windows.Forms.MessageBoxButtons.YesNo);
            if (result != System.Windows.Forms.DialogResult.Yes) return;

            // The record is deleted before the parent removes this view model, so the list change
            // comes only after the data is gone.
            NoteFile!.Delete();
            _ParentViewModel!.RemoveNoteFile(this);
        }


        #endregion
    }
}
