using System;
using System.Windows.Forms;
using CropRecordsClientDB;
using CropRecordsPCL.Models;

namespace DalbeZo.Views {
  /// <summary>
  /// Dialog to add a note to a row, or edit one. An empty note ID makes a new note of the given
  /// type under the given row, written by the current farm contact; Ok saves it, which raises the
  /// note event the notes lists listen to.
  /// </summary>
  public partial class Form_AddEdit_Note : Form {
    Note _note;

    public Form_AddEdit_Note() {
      StartPosition = FormStartPosition.CenterParent;
      InitializeComponent();
    }

    public void SetNote(CropRecordsApp app, Guid noteID, Guid rowID, NoteType noteType, IClientDeviceUser clientDeviceUser) {
      if (noteID != Guid.Empty) {
        _note = new Note(app.NavigationState.dbinfo, noteID);
        Text = "Edit Note";
      } else {
        _note = new Note(app.NavigationState.dbinfo);
        _note.NoteType = noteType;
        _note.ParentRowID = rowID;
        _note.FarmContactID = app.NavigationState.FarmContactID;
        Text = "Add Note";
      }
      textBoxCategory.Text = _note.NoteCategory;
      textBoxNote.Text = _note.NoteText;
    }

    private void buttonCancel_Click(object sender, EventArgs e) {
      this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    }

    private void buttonSave_Click(object sender, EventArgs e) {
      _note.NoteCategory = textBoxCategory.Text;
      _note.NoteText = textBoxNote.Text;
      _note.Save();
      this.DialogResult = System.Windows.Forms.DialogResult.OK;
      Close();
    }
  }
}
