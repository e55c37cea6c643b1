/*
 * Presents one Note inside a parent observation editor: its text, local creation date and author
 * as bindable strings, and its attachments as a list of child file view models. The constructor
 * and UpdateData fill these fields and rebuild the attachment list from Note_Manager.Attachments.
 * Editing NoteText writes the change back to the Note and saves it. The edit and delete commands
 * pass this view model back to the parent, and AttachPicture adds a chosen file to the note and to
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System.Windows.Input;
using Microsoft.Win32;

namespace DalbeZo.Views.VRZones
{
    public class VRZoneObservationEditor_Note_ViewModel : ViewModelBase
    {
        VRZoneObservationEditor_ViewModel _parentViewModel;



        public string NoteText 
        {
            get
            {
                return _NoteText;
            }
            set
            {
                // The field is updated and change-notified first. The Note is saved only when its
                // text differs, so loading the same text from the note causes no save. This setter
                // reads Note, so Note must be assigned before NoteText is set.
                SetProperty(ref _NoteText, value, () => NoteText);

                if(Note.NoteText != _NoteText)
                {
                    Note.NoteText = _NoteText;
                    Note.Save();
                }
            }
        }
        private string _NoteText = "";


        public string NoteCreatedBy
        {
            get
            {
                return _NoteCreatedBy;
            }
            set
            {
                SetProperty(ref _NoteCreatedBy, value, () => NoteCreatedBy);
            }
        }
        private string _NoteCreatedBy = "";



        public string NoteDate
        {
            get
            {
                return _NoteDate;
            }
            set
            {
                SetProperty(ref _NoteDate, value, () => NoteDate);
            }
        }
        private string _NoteDate = "";

        public Note Note { get; set; }
        /// <summary>
        /// Yields Guid.Empty while no Note is set.
        /// </summary>
        public Guid NoteID 
        {
            get
            {
                if(Note != null)
                    return Note.NoteID;

                return Guid.Empty;
            }
        }

        public BindingList<VRZoneObservationEditor_NoteFile_ViewModel> NoteFiles { get; set; }

        public VRZoneObservationEditor_Note_ViewModel(VRZoneObservationEditor_ViewModel parentViewModel, Note note)
        {
            Note = note;
            _parentViewModel = parentViewModel;
            this.NoteText = note.NoteText;
            // Gives month abbreviation and day in local time with no year, e.g. a note created on
            // 5 March shows as "Mar 5".
            this.NoteDate = note.DateCreated.ToLocalTime().ToString("MMM d");
            // Requires the note to have a FarmContact with a Contact.
            this.NoteCreatedBy = note.FarmContact.Contact.FullName;
            

            NoteFiles = new BindingList<VRZoneObservationEditor_NoteFile_ViewModel>();
            // Each stub supplies only an ID, so every attachment is loaded as a NoteFile through
            // the note's DBInfo before being wrapped.
            foreach(NoteAttachmentStub stub in Note_Manager.Attachments(note))
            {
                NoteFile file = new NoteFile(note.DBInfo, stub.NoteFileID);                
                VRZoneObservationEditor_NoteFile_ViewModel nfVM = new VRZoneObservationEditor_NoteFile_ViewModel(this, file);
                NoteFiles.Add(nfVM);
            }
        }

        /// <summary>
        /// Reloads this view model from another Note. Note is replaced before NoteText is set, so
        /// the setter compares against the new note and saves only if its text differs.
        /// </summary>
        public void UpdateData(Note note)
        {
            Note = note;
            this.NoteText = note.NoteText;
            this.NoteDate = note.DateCreated.ToLocalTime().ToString("MMM d");
            this.NoteCreatedBy = note.FarmContact.Contact.FullName;

            // The list is cleared and rebuilt rather than merged, so views bound to the
            // BindingList see a reset followed by one add per attachment.
            NoteFiles.Clear();
            foreach (NoteAttachmentStub stub in Note_Manager.Attachments(note))
            {
                NoteFile file = new NoteFile(note.DBInfo, stub.NoteFileID);
                VRZoneObservationEditor_NoteFile_ViewModel nfVM = new VRZoneObservationEditor_NoteFile_ViewModel(this, file);
                NoteFiles.Add(nfVM);
            }
        }




        public ICommand EditNoteCommand
        {
            // Each command is created on first access and cached in its backing field for later
            // gets.
            get { return _EditNoteCommand ?? (_EditNoteCommand = new DelegateCommand(EditNote)); }
        }
        private ICommand _EditNoteCommand;
        void EditNote()
        {
            _parentViewModel.EditNote(this);
        }


        public ICommand DeleteCommentCommand
        {
            get { return _DeleteCommentCommand ?? (_DeleteCommentCommand = new DelegateCommand(DeleteComment)); }
        }
        private ICommand _DeleteCommentCommand;
        void DeleteComment()
        {
            // Nothing happens unless the user answers Yes. The note is deleted from storage before
            // the parent drops this view model.
            if (MessageBox.Show("Are you sure you want to delete this comment and all it's pictures?", "Confirm Delete!", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Note.Delete();
                _parentViewModel.RemoveComment(this);
            }
        }


        /// <summary>
        /// Removes the entry only if it is present. The NoteFile itself is not touched here.
        /// </summary>
        public void RemoveNoteFile(VRZoneObservationEditor_NoteFile_ViewModel notefile)
        {
            if(NoteFiles.Contains(notefile))
                NoteFiles.Remove(notefile);
        }

        public void ViewNoteFile(VRZoneObservationEditor_NoteFile_ViewModel notefile)
        {
        }

        public ICommand AttachPictureCommand
        {
            get { return _attachPictureCommand ?? (_attachPictureCommand = new DelegateCommand(AttachPicture)); }
        }
        private ICommand _attachPictureCommand;
        void AttachPicture()
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            // The filter's second entry allows any file type, so non-image files can reach the
            // attach branch below.
            dlg.Filter = "Image Files|*.bmp;*.jpg;*.jpeg|All Files(*.*)|*.*";
            dlg.FileName = "";
            if (dlg.ShowDialog() == true)
            {
                string filename = dlg.FileName;
                if (File.Exists(filename))
                {
                    FileInfo info = new FileInfo(filename);

                    List<String> photoTypes = new List<string>();
                    photoTypes.Add("bmp");
                    photoTypes.Add("jpg");
                    photoTypes.Add("jpeg");
                    photoTypes.Add("tif");
                    photoTypes.Add("png");
                    NoteFile file = null;
                    // The extension loses its dot and is lower-cased, e.g. "Field.JPG" becomes
                    // "jpg" and goes to AttachPicture, while "report.pdf" goes to AttachFile. tif
                    // and png count as pictures even though the filter does not offer them.
                    if(photoTypes.Contains(info.Extension.TrimStart('.').ToLowerInvariant()))
                    {
                        file = Note_Manager.AttachPicture(Note, filename);
                    }
                    else
                    {
                        file = Note_Manager.AttachFile(Note, filename);
                    }
                    
                    // A null result from the manager adds nothing to the list.
                    if (file != null)
                    {
                        VRZoneObservationEditor_NoteFile_ViewModel nfVM = new VRZoneObservationEditor_NoteFile_ViewModel(this, file);
                        NoteFiles.Add(nfVM);
                    }
                }
                else
                {
                    MessageBox.Show("Could Not Find File: " + filename);
                }
            }
        }
    }
}
