/*
 * Shows one harvest field operation, chosen by the app's navigation state, and writes the user's
 * edits straight back to it. SetAPP stores the app and calls RefreshData, which fills the
 * read-only fields, the editable notes and acres, the first harvest record's operation type and
 * the notes list. Each edit handler builds a fresh FieldOperation from the same navigation ID and
 * saves only when the value has changed, and the date buttons go through a picker dialog. The
 * inhibitevents flag is raised while the form is filled, so the Validated handlers do not save
 * during loading.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CropRecordsClientDB;
using CropRecordsPCL.Models;

namespace DalbeZo.Views {
  public partial class CropPlanting_HarvestOperation_Editor : CropPlanting_UserControl {


    #region Private Members
    CropRecordsApp _App;
    /// <summary>
    /// True only while RefreshData fills the controls; the Validated handlers skip saving while it
    /// is set.
    /// </summary>
    bool inhibitevents;
    #endregion


    #region Public Members
    public CropPlanting_HarvestOperation_Editor() {
      InitializeComponent();
    }

    #endregion


    public override void SetAPP(CropRecordsApp App) {
      _App = App;
      RefreshData();
    }

    public override bool UpButtonPressed() {
      _App.SaveNavigationState();
      // Going up saves the navigation state first and then shows the crop planting view on its
      // harvest work order sub-screen; returning true reports the press as handled.
      _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditHarvestWorkOrder.ToString());
      return true;
    }

    public override void RefreshData() {

      inhibitevents = true;
      DBInfo dbinfo = _App.NavigationState.dbinfo;
      Guid FieldOperationID = _App.NavigationState.FieldOperationID;
      Guid CropPlantingID = _App.NavigationState.CropPlantingID;
      CropPlanting cpl = new CropPlanting(_App.NavigationState.dbinfo, CropPlantingID);

      // With no operation ID the fields keep whatever text they already had, but the notes list
      // below is still set up with the empty ID.
      if (FieldOperationID != Guid.Empty) {
        FieldOperation fo = new FieldOperation(dbinfo, FieldOperationID);
        textBoxCreatedBy.Text = fo.FarmContact.Contact.FullName;
        DateTime start = fo.StartTimeStamp.ToLocalTime();
        DateTime end = fo.EndTimeStamp.ToLocalTime();
        textBoxStartDate.Text = start.ToLongDateString() + " " + start.ToLongTimeString();
        textBoxEndDate.Text = end.ToLongDateString() + " " + end.ToLongTimeString();
        textBoxNotes.Text = fo.Notes;
        textBoxAcres.Text = fo.Acres.ToString();
        List<FieldOperationHarvest> fohs = FieldOperation_Manager.FieldOperationHarvests(fo);
        // Only the first harvest record supplies the type; with none, the type box keeps its
        // previous text.
        if (fohs.Count > 0) {
          FieldOperationHarvest foh = fohs[0];
          textBoxOperationType.Text = foh.HarvestOperationType;
        }
      }
      // notes 
      var CDU = _App.NavigationState.ClientDeviceUser;
      notes_DetailsList1.SetAPP(_App, NoteType.FieldOperationNote, FieldOperationID, "", CDU);

      inhibitevents = false;
    }

    private void ResizeListViewToFit(ListView listview) {
      int rows = listview.Items.Count;
      int itemheight = 25;
      int headerheight = 16;
      if (listview.Items.Count > 0) {
        headerheight = listview.GetItemRect(0).Height;
        itemheight = listview.GetItemRect(0).Top;
      }
      // Here headerheight ends up holding the first row's height and itemheight its top. For
      // example, 3 rows of 17 with a top of 24 give 24 + 51 + 10 = 85, and an empty list gets 25 +
      // 0 + 10 = 35.
      int height = itemheight + rows * headerheight + 10;
      listview.Height = height;
    }

    private void panel1_Paint(object sender, PaintEventArgs e) {

    }

    private void textBoxNotes_Validated(object sender, EventArgs e) {
      if (inhibitevents == false) {
        Guid FieldOperationID = _App.NavigationState.FieldOperationID;
        if (FieldOperationID != Guid.Empty) {
          FieldOperation fo = new FieldOperation(_App.NavigationState.dbinfo, FieldOperationID);
          string newnotes = textBoxNotes.Text;
          if (fo.Notes != newnotes) {
            fo.Notes = newnotes;
            fo.Save();
          }
        }
      }
    }

    private void textBoxAcres_Validated(object sender, EventArgs e) {
      if (inhibitevents == false) {
        Guid FieldOperationID = _App.NavigationState.FieldOperationID;
        if (FieldOperationID != Guid.Empty) {
          FieldOperation fo = new FieldOperation(_App.NavigationState.dbinfo, FieldOperationID);
          double acres = 0.0;
          // Text that does not parse as a number is not saved and stays in the box as typed.
          if (double.TryParse(textBoxAcres.Text, out acres)) {
            if (fo.Acres != acres) {
              fo.Acres = acres;
              fo.Save();
            }
          }
        }
      }
    }

    private void buttonEditStartDate_Click(object sender, EventArgs e) {
      Guid FieldOperationID = _App.NavigationState.FieldOperationID;
      if (FieldOperationID != Guid.Empty) {
        FieldOperation fo = new FieldOperation(_App.NavigationState.dbinfo, FieldOperationID);

        var farm = fo.CropPlanting.Farm;


        var datepicker = new DateAndTimePicker_Dialog();
        datepicker.SetDate(fo.StartTimeStamp, TimeZoneInfo.Local);
        if (datepicker.ShowDialog(_App.MainForm) == DialogResult.OK) {
          DateTime NewDateTime = datepicker.SelectedDate;
          fo.Reload();
          fo.StartTimeStamp = NewDateTime;
          fo.Save();
          // The saved value is converted to local time for display, in the same format RefreshData
          // uses.
          DateTime start = fo.StartTimeStamp.ToLocalTime();
          textBoxStartDate.Text = start.ToLongDateString() + " " + start.ToLongTimeString();
        }
      }
    }

    private void buttonEditEndDate_Click(object sender, EventArgs e) {
      Guid FieldOperationID = _App.NavigationState.FieldOperationID;
      if (FieldOperationID != Guid.Empty) {
        FieldOperation fo = new FieldOperation(_App.NavigationState.dbinfo, FieldOperationID);

        var farm = fo.CropPlanting.Farm;


        var datepicker = new DateAndTimePicker_Dialog();
        datepicker.SetDate(fo.EndTimeStamp, TimeZoneInfo.Local);
        if (datepicker.ShowDialog(_App.MainForm) == DialogResult.OK) {
          DateTime NewDateTime = datepicker.SelectedDate;
          fo.Reload();
          fo.EndTimeStamp = NewDateTime;
          fo.Save();
          DateTime end = fo.EndTimeStamp.ToLocalTime();
          textBoxEndDate.Text = end.ToLongDateString() + " " + end.ToLongTimeString();
        }
      }
    }
  }
}
