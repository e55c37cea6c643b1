/*
 * Shows the notes that Note_Manager returns for one note type and parent row in a four-column
 * details list, with an optional bold caption above it. Each SetAPP call rebuilds the list from
 * scratch; apart from its two child controls the control holds no state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CropRecordsClientDB;
using CropRecordsPCL.Models;

namespace DalbeZo.Views
{
	/// <summary>
	/// The notes of one type kept under one row (a field operation, a work order...), newest
	/// first, with their date, author, category and text. SetAPP loads them; a non-empty caption
	/// is shown above the list.
	/// </summary>
	public class Notes_DetailsList : UserControl
	{
		private Label labelCaption;
		private ListView listViewNotes;

		public Notes_DetailsList()
		{
			InitializeComponent();
		}

		public void SetAPP(CropRecordsApp App, NoteType noteType, Guid parentRowID, string caption, ClientDeviceUser clientDeviceUser)
		{
			labelCaption.Text = caption;
			// The label starts hidden, so a null or empty caption keeps it hidden and the list
			// fills the whole control.
			labelCaption.Visible = !string.IsNullOrEmpty(caption);

			listViewNotes.BeginUpdate();
			// Clearing first makes a second SetAPP call replace the rows instead of appending to
			// them.
			listViewNotes.Items.Clear();
			foreach (Note note in Note_Manager.GetNotes(App.NavigationState.dbinfo, noteType, parentRowID))
			{
				// DateCreated is converted to local time before formatting, so a note saved near
				// midnight shows the user's local day.
				ListViewItem item = new ListViewItem(note.DateCreated.ToLocalTime().ToShortDateString());
				item.SubItems.Add(note.FarmContact.Contact.FullName);
				item.SubItems.Add(note.NoteCategory);
				item.SubItems.Add(note.NoteText);
				// The Note object rides on the item's Tag, so a handler can get the note back from
				// a selected row.
				item.Tag = note;
				listViewNotes.Items.Add(item);
			}
			listViewNotes.EndUpdate();
		}

		private void InitializeComponent()
		{
			labelCaption = new Label();
			listViewNotes = new ListView();
			SuspendLayout();
			// 
			// labelCaption
			// 
			labelCaption.Dock = DockStyle.Top;
			labelCaption.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			labelCaption.Name = "labelCaption";
			labelCaption.Size = new Size(400, 18);
			labelCaption.Visible = false;
			// 
			// listViewNotes
			// 
			listViewNotes.Columns.Add("Date", 90);
			listViewNotes.Columns.Add("By", 120);
			listViewNotes.Columns.Add("Category", 100);
			listViewNotes.Columns.Add("Note", 400);
			listViewNotes.Dock = DockStyle.Fill;
			listViewNotes.FullRowSelect = true;
			listViewNotes.Name = "listViewNotes";
			listViewNotes.UseCompatibleStateImageBehavior = false;
			listViewNotes.View = View.Details;
			// 
			// Notes_DetailsList
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(listViewNotes);
			Controls.Add(labelCaption);
			Name = "Notes_DetailsList";
			Size = new Size(400, 150);
			ResumeLayout(false);
		}
	}
}
