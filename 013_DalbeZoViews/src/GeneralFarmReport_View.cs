/*
 * Shows the general reports of the farm chosen in the app's navigation state: a list of reports on
 * the left and, for the selected one, editable description, attention, fax and rich text on the
 * right. RefreshData rebuilds the list from the database and clears the selection; picking a row
 * passes that row's report to SelectGeneralFarmReport, which stores it in
 * _SelectedGeneralFarmReport and fills the detail controls. Each edit handler reloads the selected
 * report, compares the new value with the stored one and saves only when they differ. AppSet and
 * SetActive subscribe to farm changes and SetInactive drops that subscription; a farm change
 * re-runs RefreshData. Printing resolves services from the current user's service provider,
 * produces a PDF file and opens it.
 */
using System;
using System.Windows.Forms;
using CropRecordsClientDB;
using DalbeZo.Views;
using CropRecordsPCL.Models;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views
{
    public partial class GeneralFarmReport_View : CRUserControl
    {

        /// <summary>
        /// True only while RefreshData repopulates the controls; the validated handlers and the
        /// editor save callback check it and write nothing while it is set.
        /// </summary>
        bool _InhibitEvents = false;

        /// <summary>
        /// The report shown in the detail panel, taken from a list row's Tag; null when no row is
        /// selected, which disables the edit controls and turns every save handler into a no-op.
        /// </summary>
        private CropRecordsClientDB.GeneralFarmReport _SelectedGeneralFarmReport = null;

        /// <summary>
        /// Held in a field so RefreshData can remove and re-add the same delegate on the editor's
        /// OnSaveClicked, leaving one subscription however many refreshes run.
        /// </summary>
        private GeneralFarmReport_RTF_Editor.OnSavedClickedHandler ReportTextChanged;

        public GeneralFarmReport_View()
        {
            InitializeComponent();
            this.ReportTextChanged += generalFarmReportRTFEditor1_OnSaveClicked;
        }

        public override void BackButtonPressed()
        {
            App.NavigateBack();
        }

        public override void UpButtonPressed()
        {
            App.SaveNavigationState();
            App.Display_Farm_View();
        }

        public override void ForwardButtonPressed()
        {
            App.NavigateForward();
        }
        private NavigationState.FarmIDChangedEventHandler farmidchangedeventhandler;
        public override void AppSet()
        {
            // The handler is created once; removing it before adding keeps a single subscription
            // when AppSet runs more than once.
            if (farmidchangedeventhandler == null) farmidchangedeventhandler = new NavigationState.FarmIDChangedEventHandler(NavigationState_FarmIDChanged);
            App.NavigationState.FarmIDChanged -= farmidchangedeventhandler;
            App.NavigationState.FarmIDChanged += farmidchangedeventhandler;
        }

        public override void SetInactive()
        {

            // Without this, a view that is not showing would still rebuild its list on every farm
            // change.
            if (farmidchangedeventhandler != null) App.NavigationState.FarmIDChanged -= farmidchangedeventhandler;

        }

        public override void SetActive()
        {
            // Does nothing until AppSet has created the handler; otherwise re-subscribes with the
            // same remove-then-add pattern.
            if (farmidchangedeventhandler != null) App.NavigationState.FarmIDChanged -= farmidchangedeventhandler;
            if (farmidchangedeventhandler != null) App.NavigationState.FarmIDChanged += farmidchangedeventhandler;
        }

        public override DalbeZo.Views.FarmAndFieldPicker.FarmAndFieldPickerMode FarmAndFieldPickerMode()
        {
            return DalbeZo.Views.FarmAndFieldPicker.FarmAndFieldPickerMode.Farm;
        }

        public override void RefreshData(string? ScreenParameter = null)
        {
            _InhibitEvents = true;
            generalFarmReport_RTF_Editor1.OnSaveClicked -= this.ReportTextChanged;
            generalFarmReport_RTF_Editor1.OnSaveClicked += this.ReportTextChanged;

            // The farm comes from the selected user's database and the navigation state's farm ID;
            // when it is not in the database, adding and the list are disabled.
            Farm_Desktop farm = new Farm_Desktop(App.Data.SelectedClientDeviceUser.dbinfo, App.NavigationState.FarmID);
            listViewReports.Items.Clear();
            EnableDisableControls(farm.ExistsInDatabase);
            foreach (GeneralFarmReport generalFarmReport in Farm_Manager.GeneralFarmReports(farm))
            {
                DateTime reportDateLocal = generalFarmReport.ReportDate;
                // ToLongDateString drops the time, so the conversion can change the shown day: a
                // report stored at 23:30 UTC shows the next day's date where local time is ahead
                // of UTC.
                reportDateLocal = reportDateLocal.ToLocalTime(); // this presumes the report date is stored in UTC!!!

                ListViewItem item = new ListViewItem(reportDateLocal.ToLongDateString());
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, generalFarmReport.Description));
                // The report object rides on the row so selection, delete, description updates and
                // the add handler can map a row back to its report.
                item.Tag = generalFarmReport;
                listViewReports.Items.Add(item);
            }

            // After a rebuild no report is selected, so the detail fields are empty and disabled
            // until the user picks a row.
            SelectGeneralFarmReport(null);

            _InhibitEvents = false;
        }

        private void EnableDisableControls(bool Enable)
        {
            toolStripButtonAddReport.Enabled = Enable;
            // Delete is disabled whatever Enable is; only listViewReports_SelectedIndexChanged
            // turns it on, and only while a row is selected.
            toolStripButtonDeleteReport.Enabled = false;
            listViewReports.Enabled = Enable;
        }

        private void NavigationState_FarmIDChanged(Guid FarmID)
        {
            // The FarmID argument is not used; RefreshData reads the farm ID from the navigation
            // state itself.
            this.RefreshData();
        }

        private void listViewReports_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the first selected row is used; an empty selection passes null, which clears
            // and disables the detail panel.
            GeneralFarmReport selectedGeneralFarmReport = null;
            if (listViewReports.SelectedItems.Count > 0)
            {
                selectedGeneralFarmReport = (GeneralFarmReport)listViewReports.SelectedItems[0].Tag;
            }

            toolStripButtonDeleteReport.Enabled = listViewReports.SelectedItems.Count > 0;

            SelectGeneralFarmReport(selectedGeneralFarmReport);

        }

        /// <summary>
        /// Empty strings are the defaults, so a null report blanks every field. Attention, report
        /// text and fax come only from V1 report data; any other data type leaves those blank while
        /// date, description and creator still show.
        /// </summary>
        private void SelectGeneralFarmReport(GeneralFarmReport generalFarmReport)
        {
            _SelectedGeneralFarmReport = generalFarmReport;

            string reportDate = "";
            string description = "";
            string attention = "";
            string reportText = "";
            string faxNumber = "";
            string createdByName = "";

            bool IsEnabled = generalFarmReport != null;

            if (generalFarmReport != null)
            {
                DateTime reportDateLocal = generalFarmReport.ReportDate;
                reportDateLocal = reportDateLocal.ToLocalTime(); // this presumes the report date is stored in UTC!!!


                reportDate = reportDateLocal.ToLongDateString();
                description = generalFarmReport.Description;
                // Needs the report's FarmContact and its Contact to be non-null, or this line
                // throws.
                createdByName = generalFarmReport.FarmContact.Contact.FullName;

                IGeneralFarmReport_Data data = generalFarmReport.GetReportData();
                if (data is GeneralFarmReport_Data_V1)
                {
                    GeneralFarmReport_Data_V1 data_v1 = (GeneralFarmReport_Data_V1)data;
                    attention = data_v1.Attention;
                    reportText = data_v1.ReportTextRTF;
                    faxNumber = data_v1.FaxNumber;
                }
            }
            generalFarmReport_RTF_Editor1.Enabled = IsEnabled;
            textBoxDescription.Enabled = IsEnabled;
            textBoxAttention.Enabled = IsEnabled;
            textBoxFax.Enabled = IsEnabled;
            // Only the print-with-creator button follows the selection here; print-as-me stays
            // enabled, and PrintReport returns early when nothing is selected.
            toolStripButtonPrint.Enabled = IsEnabled;
            textBoxCreatedBy.Text = createdByName;
            generalFarmReport_RTF_Editor1.SetReportText(reportText);
            textBoxReportDate.Text = reportDate;
            textBoxDescription.Text = description;
            textBoxAttention.Text = attention;
            textBoxFax.Text = faxNumber;
        }


        private void toolStripButtonDeleteReport_Click(object sender, EventArgs e)
        {
            if (listViewReports.SelectedItems.Count > 0)
            {
                GeneralFarmReport generalFarmReport = (GeneralFarmReport)listViewReports.SelectedItems[0].Tag;
                if (System.Windows.Forms.MessageBox.Show("Are you sure you want to delete this report?", "Confirm Delete!", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // The full refresh removes the row and resets the selection to none.
                    generalFarmReport.Delete();
                    this.RefreshData();
                }
            }
        }

        private void textBoxDescription_Validated(object sender, EventArgs e)
        {
            if (!_InhibitEvents)
            {
                if (_SelectedGeneralFarmReport != null)
                {
                    string Description = textBoxDescription.Text;
                    // Reload pulls the stored values first, so the comparison is against the
                    // database and unchanged text causes no save. The list row is then found by
                    // ID; its Tag is the same object as the selected report, so its Description
                    // already holds the new text.
                    _SelectedGeneralFarmReport.Reload();
                    if (Description != _SelectedGeneralFarmReport.Description)
                    {
                        _SelectedGeneralFarmReport.Description = Description;
                        _SelectedGeneralFarmReport.Save();

                        foreach (ListViewItem item in listViewReports.Items)
                        {
                            GeneralFarmReport _GeneralFarmReport = (GeneralFarmReport)item.Tag;
                            if (_GeneralFarmReport.GeneralFarmReportID == _SelectedGeneralFarmReport.GeneralFarmReportID)
                            {
                                item.SubItems[1].Text = _GeneralFarmReport.Description;
                                break;
                            }
                        }
                    }
                }

            }
        }

        private void textBoxAttention_Validated(object sender, EventArgs e)
        {
            if (!_InhibitEvents)
            {
                if (_SelectedGeneralFarmReport != null)
                {
                    // Attention lives inside the report data: the V1 data is read, changed,
                    // written back with SetReportData and then saved. Non-V1 data leaves the edit
                    // unsaved.
                    _SelectedGeneralFarmReport.Reload();
                    string Attention = textBoxAttention.Text;

                    IGeneralFarmReport_Data data = _SelectedGeneralFarmReport.GetReportData();
                    if (data is GeneralFarmReport_Data_V1)
                    {
                        GeneralFarmReport_Data_V1 data_v1 = (GeneralFarmReport_Data_V1)data;
                        if (data_v1.Attention != Attention)
                        {
                            data_v1.Attention = Attention;
                            GeneralFarmReport_Manager.SetReportData(_SelectedGeneralFarmReport, data_v1);
                            _SelectedGeneralFarmReport.Save();
                        }
                    }

                }
            }
        }

        private void textBoxFax_Validated(object sender, EventArgs e)
        {
            if (!_InhibitEvents)
            {
                if (_SelectedGeneralFarmReport != null)
                {
                    // Same read, change, write-back and save sequence as the attention field, for
                    // the fax number.
                    _SelectedGeneralFarmReport.Reload();
                    string FaxNumber = textBoxFax.Text;

                    IGeneralFarmReport_Data data = _SelectedGeneralFarmReport.GetReportData();
                    if (data is GeneralFarmReport_Data_V1)
                    {
                        GeneralFarmReport_Data_V1 data_v1 = (GeneralFarmReport_Data_V1)data;
                        if (data_v1.FaxNumber != FaxNumber)
                        {
                            data_v1.FaxNumber = FaxNumber;
                            GeneralFarmReport_Manager.SetReportData(_SelectedGeneralFarmReport, data_v1);
                            _SelectedGeneralFarmReport.Save();
                        }
                    }
                }
            }
        }


        

        private void generalFarmReport_RTF_Editor1_Leave(object sender, EventArgs e)
        {
            // Only when the editor reports unsaved changes is its Save called as focus leaves it.
            if (generalFarmReport_RTF_Editor1.NeedsSaved == true)
            {
                generalFarmReport_RTF_Editor1.Save();
            }
        }

        /// <summary>
        /// Receives the RTF markup and the plain text. Saving happens if either differs from the
        /// stored V1 data: making a word bold changes the RTF but not the plain text and still
        /// saves.
        /// </summary>
        private void generalFarmReportRTFEditor1_OnSaveClicked(string RTFString, string RTFText)
        {
            if (!_InhibitEvents)
            {
                if (_SelectedGeneralFarmReport != null)
                {
                    _SelectedGeneralFarmReport.Reload();

                    string rtfstring = RTFString;
                    string rtftext = RTFText;

                    IGeneralFarmReport_Data data = _SelectedGeneralFarmReport.GetReportData();
                    if (data is GeneralFarmReport_Data_V1)
                    {
                        GeneralFarmReport_Data_V1 data_v1 = (GeneralFarmReport_Data_V1)data;
                        if (String.Compare(rtftext, data_v1.ReportText) != 0 | String.Compare(rtfstring, data_v1.ReportTextRTF) != 0)
                        {

                            data_v1.ReportText = rtftext;
                            data_v1.ReportTextRTF = rtfstring;
                            GeneralFarmReport_Manager.SetReportData(_SelectedGeneralFarmReport, data_v1);
                            _SelectedGeneralFarmReport.Save();
                        }

                    }

                }


            }
        }

        private void generalFarmReport_RTF_Editor1_Load(object sender, EventArgs e)
        {

        }

        private void toolStripButtonAddReport_Click(object sender, EventArgs e)
        {
            // The new report takes its farm and contact from the navigation state and is saved at
            // once. After the refresh, the row with the new ID is selected, which raises
            // SelectedIndexChanged and loads it into the detail panel.
            DBInfo dbinfo = App.NavigationState.dbinfo;
            Guid farmID = App.NavigationState.FarmID;
            Guid farmContactID = App.NavigationState.FarmContactID;

            CropRecordsClientDB.GeneralFarmReport newgfr = new CropRecordsClientDB.GeneralFarmReport(dbinfo);
            newgfr.FarmID = farmID;
            newgfr.FarmContactID = farmContactID;
            newgfr.Save();

            Farm_Desktop farm = new Farm_Desktop(dbinfo, farmID);

            this.RefreshData();
            foreach (ListViewItem item in listViewReports.Items)
            {
                GeneralFarmReport result = (GeneralFarmReport)item.Tag;
                if (result.GeneralFarmReportID == newgfr.GeneralFarmReportID)
                {
                    item.Selected = true;
                    break;
                }
            }
        }

        private void toolStripButtonPrint_Click(object sender, EventArgs e)
        {
            PrintReport(false);
        }

        private void toolStripButtonPrintAsMe_Click(object sender, EventArgs e)
        {
            PrintReport(true);
        }
        
        private void PrintReport(bool asMe)
        {
            
            // With no selected report there is nothing to print.
            if (_SelectedGeneralFarmReport == null) return;

            // ensure the attention and description fields are saved
            // these are validation related controls
            this.textBoxAttention.Focus();
            // Whichever of the two boxes the user was in, these two focus moves validate both: if
            // the user was in Description, focusing Attention validates Description, then focusing
            // Description validates Attention.
            this.textBoxDescription.Focus();

            // load the report
            var serviceProvider = App.Data.SelectedClientDeviceUser.CurrentUser.ServiceProvider;
            // GetRequiredService throws if a service is not registered. asMe goes to the loader:
            // the creator's-name button passes false and the my-name button passes true.
            var reportLoader = serviceProvider.GetRequiredService<CropRecordsClientDB.GeneralFarmReportLoader>();
            var reportprinter = serviceProvider.GetRequiredService<CropRecordsClientDB.GeneralFarmReportXMLPrinter>();
            var reportslauncher = serviceProvider.GetRequiredService<CropRecordsPCL.Reports.ReportsLauncher>();
            var report = reportLoader.LoadReport(_SelectedGeneralFarmReport,asMe);
            string filepath = reportprinter.PrintPDF(report);

            // open it
            reportslauncher.LaunchPDF(filepath);

        }


    }
}
