/*
 * View model for a single note (comment) in the weed observation editor. It exposes the note's
 * text, short creation date and author name for binding, plus a BindingList of child view models
 * for the note's attached files. Changes to NoteText are written to the Note record and saved when
 * they differ from it. Editing, viewing a file and removing the whole comment are passed up to the
 * parent editor view model. UpdateData reloads every shown value and the file list from another
 * Note without replacing the list instance.
 */
using CropRecordsClientDB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CropRecordsWPF;
using System.Windows.Input;
using System.Windows.Forms;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;

namespace DalbeZo.Views.Observations.WeedObservationEditorWPF
{
    public class WeedObservationEditor2_Note_ViewModel : ViewModelBase
    {
        private WeedObservationEditor2_ViewModel _ParentViewModel;

        private string _noteText = "";
        public string NoteText { 
            get
            {
                return _noteText;
            }
            set
            {
                // SetProperty updates the field first. The comparison then saves only when the
                // text really differs from the record, so loading the note's own text does not
                // cause a save. Note must already be set when this runs.
                SetProperty(ref _noteText, value, () => NoteText);

                if (Note.NoteText != _noteText)
                {
                    Note.NoteText = _noteText;
                    Note.Save();
                }
            }
        }

        private string _noteCreatedBy = "";
        public string NoteCreatedBy
        { 
            get
            {
                return _noteCreatedBy;
            }
            set
            {
                SetProperty(ref _noteCreatedBy, value, () => NoteCreatedBy);
            }
        }

        private ICommand _EditNoteCommand;
        public ICommand EditNoteCommand
        {
            get
            {
                // Created on first access and cached, so the binding always gets the same command
                // instance.
                return _EditNoteCommand = _EditNoteCommand ?? new DelegateCommand(EditNote);
            }
        }

        private void EditNote()
        {
            // The parent handles the actual editing and gets this view model so it knows which
            // note to edit.
            this._ParentViewModel.EditNote(this);
        }

        
        private string _noteDate = "";
        public string NoteDate
        { 
            get
            {
                return _noteDate;
            }
            set
            {
                SetProperty(ref _noteDate, value, () => NoteDate);
            }
        }

        public Note Note { get; set; }
        public Guid NoteID
        {
            get
            {
                // Returns Guid.Empty when no Note is attached, instead of throwing.
                if (Note != null)
                {
                    return Note.NoteID;
                }
                return Guid.Empty;
            }
        }
        public BindingList<WeedObservationEditor2_NoteFile_ViewModel> NoteFiles { get; set; }
        private ICommand _DeleteCommentCommand;
        public ICommand DeleteCommentCommand
        {
            get
            {
                return _DeleteCommentCommand = _DeleteCommentCommand ?? new DelegateCommand(DeleteComment);
            }
        }

        private void DeleteComment()
        {
            // Only a Yes answer deletes anything. The record is deleted before this view model is
            // taken out of the parent's list.
            if (System.Windows.Forms.MessageBox.Show("Are you sure you want to delete this comment and all it's pictures?", "Confirm Delete!", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
            {
                Note.Delete();
                this._ParentViewModel.RemoveComment(this);
            }
        }

        public void RemoveNoteFile(WeedObservationEditor2_NoteFile_ViewModel notefile)
        {
            // Does nothing when the item is not in the list. It only changes the displayed list
            // and deletes nothing from storage.
            if (NoteFiles.Contains(notefile))
            {
                NoteFiles.Remove(notefile);
            }
        }

        public void ViewNoteFile(WeedObservationEditor2_NoteFile_ViewModel notefile)
        {
            _ParentViewModel.ViewNoteFile(notefile);
        }

        private ICommand _attachPictureCommand;
        public ICommand AttachPictureCommand
        {
            get
            {
                return _attachPictureCommand ?? (_attachPictureCommand = new DelegateCommand(AttachPicture));
            }
        }

        private void AttachPicture()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            // The "All Files" entry lets any file through, so the picture check below decides how
            // the file is stored.
            ofd.Filter = "Image Files|*.bmp;*.jpg;*.jpeg|All Files(*.*)|*.*";
            ofd.FileName = "";
            if (ofd.ShowDialog() == true)
            {
                string file_path = ofd.FileName;
                if (System.IO.File.Exists(file_path))
                {

                    System.IO.FileInfo f = new System.IO.FileInfo(file_path);
                    List<string> picture_types = new List<string>();
                    picture_types.Add("bmp");
                    picture_types.Add("jpg");
                    picture_types.Add("jpeg");
                    picture_types.Add("tif");
                    picture_types.Add("png");

                    NoteFile note_file = null;
                    // Extension keeps its dot and original case. For example, "Photo.JPG" gives
                    // ".JPG", which becomes "jpg" and goes to AttachPicture, while "report.pdf"
                    // gives "pdf" and goes to AttachFile. Note that tif and png count as pictures
                    // although the dialog's image filter does not list them.
                    if (picture_types.Contains(f.Extension.TrimStart('.').ToLowerInvariant()))
                    {
                        note_file = CropRecordsClientDB.Note_Manager.AttachPicture(this.Note, file_path);
                    }
                    else
                    {
                        note_file = CropRecordsClientDB.Note_Manager.AttachFile(this.Note, file_path);
                    }
                    // A null result from Note_Manager adds nothing to the list.
                    if (note_file != null)
                    {
                        WeedObservationEditor2_NoteFile_ViewModel note_file_vm = new WeedObservationEditor2_NoteFile_ViewModel(this, note_file);
                        NoteFiles.Add(note_file_vm);
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Could Not Find File: " + file_path);
                }
            }
        }

        public WeedObservationEditor2_Note_ViewModel(WeedObservationEditor2_ViewModel parentViewModel, Note note)
        {
            // Note is assigned before NoteText because the NoteText setter reads and compares
            // against Note.
            Note = note;
            _ParentViewModel = parentViewModel;
            NoteText = note.NoteText;
            // Converted to local time and shown as a month abbreviation and day, for example "Mar
            // 5", with no year.
            NoteDate = note.DateCreated.ToLocalTime().ToString("MMM d");
            Contact contact = note.FarmContact.Contact;
            NoteCreatedBy = contact.FullName;

            NoteFiles = new BindingList<WeedObservationEditor2_NoteFile_ViewModel>();
            foreach (CropRecordsPCL.Models.NoteAttachmentStub attachment in CropRecordsClientDB.Note_Manager.Attachments(note))
            {
                // Each attachment stub is loaded as a full NoteFile by its NoteFileID, using the
                // note's DBInfo.
                CropRecordsClientDB.NoteFile note_file = new CropRecordsClientDB.NoteFile(note.DBInfo, attachment.NoteFileID);
                WeedObservationEditor2_NoteFile_ViewModel note_file_vm = new WeedObservationEditor2_NoteFile_ViewModel(this, note_file);
                NoteFiles.Add(note_file_vm);
            }
        }

        public void UpdateData(Note note)
        {
            // Note is replaced first, so assigning NoteText from the same note finds no difference
            // and does not save.
            Note = note;
            NoteText = note.NoteText;
            NoteDate = note.DateCreated.ToLocalTime().ToString("MMM d");
            Contact contact = note.FarmContact.Contact;
            NoteCreatedBy = contact.FullName;

            // The list is cleared in place rather than replaced, so bindings to NoteFiles keep
            // working on the same BindingList.
            NoteFiles.Clear();
            foreach (CropRecordsPCL.Models.NoteAttachmentStub attachment in CropRecordsClientDB.Note_Manager.Attachments(note))
            {
                CropRecordsClientDB.NoteFile note_file = new CropRecordsClientDB.NoteFile(note.DBInfo, attachment.NoteFileID);
                WeedObservationEditor2_NoteFile_ViewModel note_file_vm = new WeedObservationEditor2_NoteFile_ViewModel(this, note_file);
                NoteFiles.Add(note_file_vm);
            }
        }
    }
}
