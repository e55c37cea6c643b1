/*
 * View models behind a plant stand observation editor: one wraps a crop planting, one wraps a note
 * (comment) and its attachments, and one wraps a single attached file. A note view model keeps a
 * back reference to its editor view model and owns a BindingList of file view models. Each file
 * view model points back at its note view model, so a delete first removes the stored record and
 * then drops the view model from its parent's list. Edits to a note's text are written to the Note
 * and saved from the property setter. The user control only loads its XAML.
 */
using System;
using System.Collections.Generic;
using CropRecordsClientDB;
using System.ComponentModel;
using System.IO;
using System.Windows.Input;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System.Windows.Forms;
using System.Linq;
using System.Windows.Controls;

namespace DalbeZo.Views.PlantStands
{
	/// <summary>
	/// Interaction logic for PlantStandObservationEditor.xaml
	/// </summary>
	public partial class PlantStandObservationEditor : System.Windows.Controls.UserControl
	{
		public PlantStandObservationEditor()
        {
            this.InitializeComponent();
		}
	} // end of class PlantStandObservationEditor

	public class PlantStandObservationEditor_CropPlanting_ViewModel: ViewModelBase
	{
		public CropPlanting CropPlanting { get; set; }
		public Guid CropPlantingID
		{
			// Returns Guid.Empty when no planting is set, so a binding can read the ID without a
			// null check.
			get { if (CropPlanting != null) { return CropPlanting.CropPlantingID; } else { return Guid.Empty; } }
		}
		public string Crop
		{
			get { return _crop; }
			set
			{
				_crop = value;
				RaisePropertyChanged("Crop");
			}
		}
		private string _crop = "";

		public string CropYear
		{
			get { return _cropYear; }
			set
			{
				_cropYear = value;
				RaisePropertyChanged("CropYear");
			}
		}
		private string _cropYear = "";
		/// <summary>
		/// The argument must not be null, because Crop and CropYear are read from it directly.
		/// </summary>
		public PlantStandObservationEditor_CropPlanting_ViewModel(CropPlanting cropPlanting)
		{
			CropPlanting = cropPlanting;
			Crop = cropPlanting.CropsAndVarietiesPlantedString();
			CropYear = cropPlanting.CropYear.ToString();
		}
	}

	public class PlantStandObservationEditor_NoteFile_ViewModel : ViewModelBase
	{
		private PlantStandObservationEditor_Note_ViewModel _ParentViewModel;
		public string FilePath { get; set; }
		public Guid FileReferenceID
		{
			get { return _FileReferenceID; }
			set { this.SetProperty(ref _FileReferenceID, value, () => this.FileReferenceID); }
		}
		private Guid _FileReferenceID = Guid.Empty;
		public NoteFile NoteFile { get; set; }
		public Guid NoteFileID { get { if (NoteFile != null) { return NoteFile.NoteFileID; } else { return Guid.Empty; } } }
		public PlantStandObservationEditor_NoteFile_ViewModel(PlantStandObservationEditor_Note_ViewModel parentViewModel, NoteFile notefile)
        {
			NoteFile = notefile;
			_ParentViewModel = parentViewModel;

			var file_reference = notefile.FileReference;
			// FilePath is set only for references already stored in the database, and stays null
			// otherwise.
			if (file_reference.ExistsInDatabase == true)
            {
				FilePath = FileReference_Manager.GetLocalFilePath(file_reference);
			}
		}

		/// <summary>
		/// Replaces only the NoteFile; FilePath keeps the value it was given in the constructor.
		/// </summary>
		public void UpdateData(NoteFile notefile)
        {
			NoteFile = notefile;
		}

		public ICommand EditNoteFileCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{
				});
			}
		}

		public ICommand DeleteNoteFileCommand
		{
			get
			{
				// A new command is built on each get. On Yes, the record is deleted before this
				// view model is removed from the note's list. On No, nothing changes.
				return new DelegateCommand(async () =>
				{
                    var result = MessageBox.Show("Are you sure you want to delete this image?", "Confirm Delete!", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
					{
						NoteFile.Delete();
						_ParentViewModel.RemoveNoteFile(this);
					}

					return;
				});
			}
		}
	} // end of class PlantStandObservationEditor_NoteFile_ViewModel

	public class PlantStandObservationEditor_Note_ViewModel : ViewModelBase
	{
		private PlantStandObservationEditor_ViewModel _ParentViewModel;
		public string NoteText
		{
			get { return _noteText; }
			set
			{
				this.SetProperty(ref _noteText, value, () => this.NoteText);
                // Saves only when the text really differs, so assigning the note's own text (as
                // the constructor and UpdateData do) causes no write. Note must be set before this
                // setter runs, which is why both callers assign Note first.
                if (Note.NoteText != _noteText)
                {
                    Note.NoteText = _noteText;
                    Note.Save();
                }
			}
		}
		private string _noteText = "";
		public string NoteCreatedBy
        {
			get { return _noteCreatedBy; }
			set { this.SetProperty(ref _noteCreatedBy, value, () => this.NoteCreatedBy); }
        }
		private string _noteCreatedBy = "";
		public string NoteDate
        {
			get { return _noteDate; }
			set { this.SetProperty(ref _noteDate, value, () => this.NoteDate); }
        }
		private string _noteDate = "";
		public Note Note { get; set; }
		public Guid NoteID { get { if (Note == null) { return Guid.Empty; } else { return Note.NoteID; } } }
		public BindingList<PlantStandObservationEditor_NoteFile_ViewModel> NoteFiles { get; set; } = new BindingList<PlantStandObservationEditor_NoteFile_ViewModel>();
		public PlantStandObservationEditor_Note_ViewModel(PlantStandObservationEditor_ViewModel parentViewModel, Note note)
        {
			Note = note;
			_ParentViewModel = parentViewModel;

			NoteText = note.NoteText;
			// Shows the creation time in local time as month and day with no year, for example
			// "Mar 5".
			NoteDate = note.DateCreated.ToLocalTime().ToString("MMM d");
			var farmContact = note.FarmContact;
			// Assumes the note has a FarmContact with a Contact; a missing one throws here.
			var contact = farmContact.Contact;
			NoteCreatedBy = contact.FullName;
			var attachments = Note_Manager.Attachments(note);
			foreach (var attachment in attachments)
            {
				var noteFile = new NoteFile(note.DBInfo, attachment.NoteFileID);
				PlantStandObservationEditor_NoteFile_ViewModel nfvm = new PlantStandObservationEditor_NoteFile_ViewModel(this, noteFile);
				NoteFiles.Add(nfvm);
			}
		}

		/// <summary>
		/// Rebuilds the view model from another Note. NoteFiles is cleared before reloading so
		/// attachments are not listed twice, and earlier file view models are discarded.
		/// </summary>
		public void UpdateData(Note note)
        {
			Note = note;

			NoteText = note.NoteText;
			NoteDate = note.DateCreated.ToLocalTime().ToString("MMM d");
			var farmContact = note.FarmContact;
			var contact = farmContact.Contact;
			NoteCreatedBy = contact.FullName;
            NoteFiles.Clear();
			var attachments = Note_Manager.Attachments(note);
			foreach (var attachment in attachments)
			{
				var noteFile = new NoteFile(note.DBInfo, attachment.NoteFileID);
				PlantStandObservationEditor_NoteFile_ViewModel nfvm = new PlantStandObservationEditor_NoteFile_ViewModel(this, noteFile);
				NoteFiles.Add(nfvm);
			}
		}

		private ICommand _EditNoteCommand;
		public ICommand EditNoteCommand
		{
			get
			{
				// Created on first use and cached, so bindings always receive the same command
				// instance.
				return this._EditNoteCommand ?? (this._EditNoteCommand = new DelegateCommand(this.EditNote));
			}
		}
		private void EditNote()
		{
			_ParentViewModel.EditNote(this);
			return;
		}

		private ICommand _DeleteCommentCommand;
		public ICommand DeleteCommentCommand
		{
			get
			{
				return this._DeleteCommentCommand ?? (this._DeleteCommentCommand = new DelegateCommand(this.DeleteComment));
			}
		}
		/// <summary>
		/// On Yes, the note record is deleted first, then the editor view model is asked to drop
		/// this row.
		/// </summary>
		private void DeleteComment()
		{
			var result = MessageBox.Show("Are you sure you want to delete this comment and all it's pictures?", "Confirm Delete!", MessageBoxButtons.YesNo);
			if (result == DialogResult.Yes)
			{
				Note.Delete();
				_ParentViewModel.RemoveComment(this);
			}
			return;
		}
		public void RemoveNoteFile(PlantStandObservationEditor_NoteFile_ViewModel notefile)
		{ 
			// Removing an item that is not in the list is a no-op.
			if (NoteFiles.Contains(notefile))
            {
				NoteFiles.Remove(notefile);
            }
		}
		public void ViewNoteFile(PlantStandObservationEditor_NoteFile_ViewModel notefile)
		{
		}

		private ICommand _attachPictureCommand;
		public ICommand AttachPictureCommand
		{
			get
			{
				return this._attachPictureCommand ?? (this._attachPictureCommand = new DelegateCommand(this.AttachPicture));
			}
		}

		/// <summary>
		/// Lets the user pick a file and attaches it to the note as a picture or as a generic file,
		/// then adds a row for it.
		/// </summary>
		private void AttachPicture()
		{
			var ofd = new Microsoft.Win32.OpenFileDialog();
			ofd.Filter = "Image Files|*.bmp;*.jpg;*.jpeg|All Files(*.*)|*.*";
			ofd.FileName = "";
			if (ofd.ShowDialog() == true)
			{
				string fileName = ofd.FileName;
				// Covers a file that no longer exists after it was chosen in the dialog.
				if (File.Exists(fileName) == true)
				{
					FileInfo fileInfo = new FileInfo(fileName);
					var image_extensions = new List<string>();
					image_extensions.Add("bmp");
					image_extensions.Add("jpg");
					image_extensions.Add("jpeg");
					image_extensions.Add("tif");
					image_extensions.Add("png");
					NoteFile noteFile = null;
					// The extension is lowercased and its dot removed before lookup. For example,
					// "Plot.PNG" becomes "png" and is attached as a picture, while "notes.pdf"
					// goes through AttachFile. The list also accepts tif and png, which the dialog
					// only shows under All Files.
					if (image_extensions.Contains(fileInfo.Extension.TrimStart('.').ToLowerInvariant()) == true)
					{
						noteFile = Note_Manager.AttachPicture(Note, fileName);
					}
					else
					{
						noteFile = Note_Manager.AttachFile(Note, fileName);
					}
					// A null result from the manager adds no row.
					if (noteFile != null)
					{
						PlantStandObservationEditor_NoteFile_ViewModel noteFileViewModel = new PlantStandObservationEditor_NoteFile_ViewModel(this, noteFile);
						NoteFiles.Add(noteFileViewModel);
					}
				}
				else
				{
					MessageBox.Show("Could Not Find File: " + fileName);
				}
			}
		}
	} // end of class PlantStandObservationEditor_Note_ViewModel
} // end of namespace DalbeZo.Views.PlantStands
