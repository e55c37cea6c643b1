/*
 * Edits the field operation whose ID is in the navigation state. RefreshData fills the boxes while
 * inhibitevents is raised. Each Validated handler and date button builds a new FieldOperation from
 * that ID, changes one value and saves it. SetAPP must come first, because every handler reads
 * _App. Up saves the navigation state and returns to the field work order screen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CropRecordsClientDB;
using CropRecordsPCL.Models;

namespace DalbeZo.Views
{
    /// <summary>
    /// Edits the selected field work operation as the harvest operation editor edits a harvest:
    /// its start and end (through the date picker), acres and notes are saved as they change, and
    /// its field work type and notes are shown.
    /// </summary>
    public class CropPlanting_FieldOperationFieldWork_Editor : CropPlanting_UserControl
    {
        private CropRecordsApp _App;

        /// <summary>
        /// Raised while the boxes are filled so the Validated handlers skip saving.
        /// </summary>
        private bool inhibitevents;

        private Label labelTitle;
        private Label labelCreatedBy;
        private TextBox textBoxCreatedBy;
        private Label labelOperationType;
        private TextBox textBoxOperationType;
        private Label labelStart;
        private TextBox textBoxStartDate;
        private Button buttonEditStartDate;
        private Label labelEnd;
        private TextBox textBoxEndDate;
        private Button buttonEditEndDate;
        private Label labelAcres;
        private TextBox textBoxAcres;
        private Label labelNotes;
        private TextBox textBoxNotes;
        private Notes_DetailsList notes_DetailsList1;

        public CropPlanting_FieldOperationFieldWork_Editor()
        {
            InitializeComponent();
        }

        public override void SetAPP(CropRecordsApp App)
        {
            // _App is set before RefreshData because RefreshData reads the navigation state
            // through it.
            _App = App;
            RefreshData();
        }

        /// <summary>
        /// Returns to the crop planting view's field work order sub-screen, passing the sub-screen
        /// type by its enum name.
        /// </summary>
        public override bool UpButtonPressed()
        {
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditFieldWorkOrderFieldWork.ToString());
            return true;
        }

        public override void RefreshData()
        {
            inhibitevents = true;
            Guid FieldOperationID = _App.NavigationState.FieldOperationID;
            // With no operation selected the boxes keep their previous text, but the notes list is
            // still reloaded for the empty ID.
            if (FieldOperationID != Guid.Empty)
            {
                FieldOperation fo = new FieldOperation(_App.NavigationState.dbinfo, FieldOperationID);
                textBoxCreatedBy.Text = fo.FarmContact.Contact.FullName;
                ShowTimeStamps(fo);
                textBoxNotes.Text = fo.Notes;
                // Acres are shown with the current culture, the same culture TryParse uses when
                // the text is read back.
                textBoxAcres.Text = fo.Acres.ToString();
                List<FieldOperationFieldWork> fieldWork = FieldOperation_Manager.FieldOperationFieldWork(fo);
                // Only the first field work record's type is shown; with none the box is empty.
                textBoxOperationType.Text = fieldWork.Count > 0 ? fieldWork[0].FieldWorkType : "";
            }
            // The empty caption keeps the notes list's caption label hidden.
            notes_DetailsList1.SetAPP(_App, NoteType.FieldOperationNote, FieldOperationID, "", _App.NavigationState.ClientDeviceUser);
            inhibitevents = false;
        }

        private void ShowTimeStamps(FieldOperation fo)
        {
            DateTime start = fo.StartTimeStamp.ToLocalTime();
            DateTime end = fo.EndTimeStamp.ToLocalTime();
            // Each stamp shows as the local long date and long time joined by a space.
            textBoxStartDate.Text = start.ToLongDateString() + " " + start.ToLongTimeString();
            textBoxEndDate.Text = end.ToLongDateString() + " " + end.ToLongTimeString();
        }

        private FieldOperation SelectedOperation()
        {
            Guid FieldOperationID = _App.NavigationState.FieldOperationID;
            // Each call builds a new FieldOperation from the ID, so every handler works on its own
            // copy; the result is null when no operation is selected.
            return FieldOperationID == Guid.Empty ? null : new FieldOperation(_App.NavigationState.dbinfo, FieldOperationID);
        }

        private void textBoxNotes_Validated(object sender, EventArgs e)
        {
            FieldOperation fo = inhibitevents ? null : SelectedOperation();
            // The save runs only when the text differs, so leaving the box unchanged writes
            // nothing.
            if (fo != null && fo.Notes != textBoxNotes.Text)
            {
                fo.Notes = textBoxNotes.Text;
                fo.Save();
            }
        }

        private void textBoxAcres_Validated(object sender, EventArgs e)
        {
            FieldOperation fo = inhibitevents ? null : SelectedOperation();
            // Text that does not parse is ignored and the stored acres stay unchanged.
            if (fo != null && double.TryParse(textBoxAcres.Text, out double acres) && fo.Acres != acres)
            {
                // Comparing with the stored value skips the save when, say, "12" is retyped as
                // "12.0", since both parse to 12.
                fo.Acres = acres;
                fo.Save();
            }
        }

        private void buttonEditStartDate_Click(object sender, EventArgs e)
        {
            // The date buttons do not check inhibitevents, because they run only on a click.
            FieldOperation fo = SelectedOperation();
            if (fo != null)
            {
                DateAndTimePicker_Dialog datepicker = new DateAndTimePicker_Dialog();
                // The picker opens on the stored stamp, shown in the local time zone.
                datepicker.SetDate(fo.StartTimeStamp, TimeZoneInfo.Local);
                if (datepicker.ShowDialog(_App.MainForm) == DialogResult.OK)
                {
                    // Reloaded just before setting the time, so the save starts from the
                    // operation's current state.
                    fo.Reload();
                    fo.StartTimeStamp = datepicker.SelectedDate;
                    fo.Save();
                    ShowTimeStamps(fo);
                }
            }
        }

        private void buttonEditEndDate_Click(object sender, EventArgs e)
        {
            FieldOperation fo = SelectedOperation();
            if (fo != null)
            {
                DateAndTimePicker_Dialog datepicker = new DateAndTimePicker_Dialog();
                datepicker.SetDate(fo.EndTimeStamp, TimeZoneInfo.Local);
                if (datepicker.ShowDialog(_App.MainForm) == DialogResult.OK)
                {
                    fo.Reload();
                    fo.EndTimeStamp = datepicker.SelectedDate;
                    fo.Save();
                    // Only the two date boxes are refreshed; the other boxes keep their text.
                    ShowTimeStamps(fo);
                }
            }
        }

        private static Label NewLabel(string text, int y)
        {
            // Labels sit 3 pixels below their row's y so their text lines up with the 20-pixel
            // boxes placed at that y.
            return new Label { AutoSize = true, Location = new Point(12, y + 3), Text = text };
        }

        /// <summary>
        /// Rows are 26 pixels apart starting at y 40, with labels at x 12 and boxes at x 120; the
        /// notes list sits below at y 240.
        /// </summary>
        private void InitializeComponent()
        {
            labelTitle = new Label();
            textBoxCreatedBy = new TextBox();
            textBoxOperationType = new TextBox();
            textBoxStartDate = new TextBox();
            buttonEditStartDate = new Button();
            textBoxEndDate = new TextBox();
            buttonEditEndDate = new Button();
            textBoxAcres = new TextBox();
            textBoxNotes = new TextBox();
            notes_DetailsList1 = new Notes_DetailsList();
            labelCreatedBy = NewLabel("Created By", 40);
            labelOperationType = NewLabel("Field Work", 66);
            labelStart = NewLabel("Start", 92);
            labelEnd = NewLabel("End", 118);
            labelAcres = NewLabel("Acres", 144);
            labelNotes = NewLabel("Notes", 170);
            SuspendLayout();
            // 
            // labelTitle
            // 
            labelTitle.AutoSize = true;
            labelTitle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            labelTitle.Location = new Point(12, 12);
            labelTitle.Text = "Field Work Operation";
            // 
            // boxes
            // 
            textBoxCreatedBy.Location = new Point(120, 40);
            textBoxCreatedBy.ReadOnly = true;
            textBoxCreatedBy.Size = new Size(300, 20);
            textBoxOperationType.Location = new Point(120, 66);
            textBoxOperationType.ReadOnly = true;
            textBoxOperationType.Size = new Size(300, 20);
            textBoxStartDate.Location = new Point(120, 92);
            textBoxStartDate.ReadOnly = true;
            textBoxStartDate.Size = new Size(300, 20);
            buttonEditStartDate.Location = new Point(426, 90);
            buttonEditStartDate.Size = new Size(60, 23);
            buttonEditStartDate.Text = "Edit";
            buttonEditStartDate.Click += buttonEditStartDate_Click;
            textBoxEndDate.Location = new Point(120, 118);
            textBoxEndDate.ReadOnly = true;
            textBoxEndDate.Size = new Size(300, 20);
            buttonEditEndDate.Location = new Point(426, 116);
            buttonEditEndDate.Size = new Size(60, 23);
            buttonEditEndDate.Text = "Edit";
            buttonEditEndDate.Click += buttonEditEndDate_Click;
            textBoxAcres.Location = new Point(120, 144);
            textBoxAcres.Size = new Size(100, 20);
            textBoxAcres.Validated += textBoxAcres_Validated;
            textBoxNotes.Location = new Point(120, 170);
            textBoxNotes.Multiline = true;
            textBoxNotes.Size = new Size(366, 60);
            textBoxNotes.Validated += textBoxNotes_Validated;
            notes_DetailsList1.Location = new Point(12, 240);
            notes_DetailsList1.Name = "notes_DetailsList1";
            notes_DetailsList1.Size = new Size(600, 150);
            // 
            // CropPlanting_FieldOperationFieldWork_Editor
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            Controls.AddRange(new Control[] { labelTitle, labelCreatedBy, textBoxCreatedBy, labelOperationType, textBoxOperationType, labelStart, textBoxStartDate, buttonEditStartDate, labelEnd, textBoxEndDate, buttonEditEndDate, labelAcres, textBoxAcres, labelNotes, textBoxNotes, notes_DetailsList1 });
            Name = "CropPlanting_FieldOperationFieldWork_Editor";
            Size = new Size(640, 400);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
