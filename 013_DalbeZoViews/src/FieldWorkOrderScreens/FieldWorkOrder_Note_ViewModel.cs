/*
 * Presents one stored note for display and editing. SetNote copies the note's creator name, local
 * long date, category and text into bindable properties and keeps the note for later calls.
 * Setting NoteText reloads the note and saves only when the text differs. Refresh reloads and
 * repeats SetNote. SetNote must run before NoteText, Refresh or the commands are used, since the
 * note field starts unset.
 */
using System;
using CropRecordsPCL.Models;

namespace DalbeZo.Views.FieldWorkOrderScreens;

[CropRecordsPCL.SRDITransient]
public class FieldWorkOrder_Note_ViewModel : ViewModelBase
{
	private IClientDeviceUser ftw;
	private CropRecordsClientDB.Note _note = default!;

	private Guid _noteId;
	private string _noteDate = default!;
	private string _createdBy = default!;
	private string _noteCategory = default!;
	private string _noteText = default!;

	public FieldWorkOrder_Note_ViewModel(IClientDeviceUser clientDeviceUser)
	{
		ftw = clientDeviceUser;
		_noteId = Guid.Empty;
	}

	public override Guid ID
	{
		get { return _noteId; }
	}

	public string NoteDate
	{
		get => _noteDate;
		set
		{
			_noteDate = value;
			RaisePropertyChanged(nameof(NoteDate));
		}
	}

	public string CreatedBy
	{
		get => _createdBy;
		set
		{
			_createdBy = value;
			RaisePropertyChanged(nameof(CreatedBy));
		}
	}

	public string NoteCategory
	{
		get => _noteCategory;
		set
		{
			_noteCategory = value;
			RaisePropertyChanged(nameof(NoteCategory));
		}
	}

	public string NoteText
	{
		get => _noteText;
		set
		{
			_noteText = value;
			RaisePropertyChanged(nameof(NoteText));
			// Reloading first compares against the stored text rather than a stale copy, so an
			// unchanged value writes nothing.
			_note.Reload();
			if (_note.NoteText != _noteText)
			{
				_note.NoteText = _noteText;
				_note.Save();
			}
		}
	}

	public void SetNote(CropRecordsApp app, CropRecordsClientDB.Note note)
	{
		App = app;
		_note = note;
		_noteId = note.NoteID;
		CreatedBy = note.FarmContact.Contact.FullName;
		NoteDate = note.DateCreated.ToLocalTime().ToLongDateString();
		// Sets the field directly so the NoteText setter's reload and save skip loading; the event
		// below still updates the view.
		_noteText = note.NoteText;
		RaisePropertyChanged(nameof(NoteText));
		NoteCategory = note.NoteCategory;
	}

	public override void Refresh()
	{
		_note.Reload();
		SetNote(App, _note);
	}

	#region Commands

	public System.Windows.Input.ICommand DeleteCommand
	{
		get
		{
			return new CropRecordsWPF.DelegateCommand(async () =>
			{
				_note.Delete();
			});
		}
	}

	public System.Windows.Input.ICommand EditCommand
	{
		get
		{
			return new CropRecordsWPF.DelegateCommand(async () =>
			{
				// An empty ID means SetNote never ran, so no edit dialog opens.
				if (_noteId != Guid.Empty)
				{
					var screen = new Form_AddEdit_Note();
					screen.SetNote(App, _noteId, _note.RowID(), _note.NoteType, ftw);
					screen.ShowDialog(App.MainForm);
				}
			});
		}
	}

	#endregion

}
