/*
 * Shows one row per field for the farm and crop year held in the app's navigation state, picking
 * which of a field's plantings to show by today's date and totalling crop area and GPS area in the
 * toolbar label. SetAPP stores the app, then RefreshData loads the farm, fills the year combo and
 * rebuilds the list, and finally the control subscribes to notification events that call
 * RefreshCropData again. _cropPlantingList runs parallel to the list rows so a double-click can
 * open the matching planting. The report menu items build a report for this one farm and the shown
 * year, using services from the current user's provider.
 */
using System.Windows.Forms;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using DalbeZo.Views.CropsWPF.FarmCropPlantings;
using System;
using System.Collections.Generic;
using System.Linq;
using DalbeZo.Views.MainWPF.TabbedView;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL.Reports;
using CropRecordsPCL.Helper;

namespace DalbeZo.Views
{
    public partial class FarmCrops_View2 : Farm_UserControl
    {
        /// <summary>
        /// Rebuilt on every RefreshData from the navigation state's FarmID; RefreshCropData, the
        /// CropPlanting event filter and both reports read it.
        /// </summary>
        private Farm_Desktop _farm;
        /// <summary>
        /// Set at the start of each RefreshCropData, so the reports print whichever year the list
        /// last showed.
        /// </summary>
        private int _cropYear;
        private CropRecordsApp _app;
        /// <summary>
        /// Captured in the constructor, so it is the dispatcher of the thread that creates the
        /// control; On_Field_Event queues its refresh through it.
        /// </summary>
        private System.Windows.Threading.Dispatcher _dispatcher;
        /// <summary>
        /// Raised while GetCropYears sets the combo text, so the TextChanged handler neither writes
        /// the navigation state nor rebuilds the list halfway through a refresh.
        /// </summary>
        private bool InhibitcomboBoxCropYearEvents;
        /// <summary>
        /// Backs SubscribedToEvents; only SubscribeEvents sets it true and UnsubscribeEvents clears
        /// it.
        /// </summary>
        private bool _subscribedToEvents;

        /// <summary>
        /// _app must be assigned before RefreshData, which reads its data and navigation state;
        /// subscribing comes last, after the farm has been loaded.
        /// </summary>
        public override void SetAPP(CropRecordsApp app, CRUserControl parent)
        {
            _app = app;
            RefreshData();
            SubscribeEvents();
        }

        /// <summary>
        /// The dispatcher is taken before InitializeComponent, from the thread running the
        /// constructor.
        /// </summary>
        public FarmCrops_View2()
        {
            _dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            InitializeComponent();
        }

        public override bool UpButtonPressed()
        {
            return true;
        }

        /// <summary>
        /// Holds one entry per list row in the same order, the first selected planting's ID or
        /// Guid.Empty when a field had none; cleared and refilled together with the list items.
        /// </summary>
        private List<Guid> _cropPlantingList = new List<Guid>();

        /// <summary>
        /// Order matters: the farm is loaded first, and the year combo is filled before
        /// RefreshCropData because that method reads its year from the combo text.
        /// </summary>
        public override void RefreshData()
        {
            // Reset acres concatenating label
            toolStripLabelAcres.Text = "";

            // A new farm object is built from the selected client device user's dbinfo and the
            // navigation FarmID each time.
            _farm = new Farm_Desktop(_app.Data.SelectedClientDeviceUser.dbinfo, _app.NavigationState.FarmID);

            // Dynamically set Acres header based on farm's acres unit
            columnHeaderNominalAcres.Text = _farm.AcresUnit == "hectares" ? "Hectares" : "Acres";

            // Refresh the year select combobox
            GetCropYears(_farm);

            // Refresh crop data
            RefreshCropData();

            // Enable/disable edit button based on existence of farm
            toolStripButtonEditFieldsAndCrops.Enabled = _farm.ExistsInDatabase;
        }

        /// <summary>
        /// Fills the combo with the years the farm has plantings in and picks which year to show;
        /// if farm1 is null the items are cleared and the text left as it was.
        /// </summary>
        private void GetCropYears(Farm_Desktop farm1)
        {
            toolStripComboBoxCropYear.Items.Clear();

            // RefreshData calls RefreshCropData itself right after this method, so the refresh the
            // Text change would trigger is suppressed here.
            InhibitcomboBoxCropYearEvents = true;
            if (farm1 != null)
            {
                List<int> years = Farm_Manager.CropYearsPlanted(farm1);

                foreach (int year in years)
                {
                    toolStripComboBoxCropYear.Items.Add(year.ToString());
                }

                if (years.Count > 0)
                {
                    // For example, years [2023, 2024] with a navigation year of 2025 shows "2023";
                    // a navigation year of 2024 shows "2024".
                    if (years.Contains(_app.NavigationState.CropYear))
                    {
                        toolStripComboBoxCropYear.Text = _app.NavigationState.CropYear.ToString();
                    }
                    else
                    {
                        toolStripComboBoxCropYear.Text = years[0].ToString();
                    }
                }
                else
                {
                    // With no planted years the navigation year is shown even though it is not in
                    // the list, so RefreshCropData still queries that year.
                    toolStripComboBoxCropYear.Text = _app.NavigationState.CropYear.ToString();
                }
            }
            InhibitcomboBoxCropYearEvents = false;
        }

        /// <summary>
        /// Rebuilds the list rows and the totals label for the year in the combo, falling back to
        /// the user's default crop year when the combo text is not a number.
        /// </summary>
        private void RefreshCropData()
        {
            double totalNominalHectaresOfCrops = 0;
            double totalNominalHectaresOfFields = 0;

            List<Guid> fieldsCounted = new List<Guid>();

            listViewFieldList.Items.Clear();
            _cropPlantingList.Clear();

            ClientDeviceUser clientDeviceUser = _app.NavigationState.ClientDeviceUser;
            _cropYear = clientDeviceUser.DefaultCropYear;
            if (int.TryParse(toolStripComboBoxCropYear.Text, out int parsedCropYear))
            {
                _cropYear = parsedCropYear;
            }

            // Use the modern method that handles multiple plantings per field
            List<CropPlanting_Summary> cropPlantingSummaries = Farm_Manager.GetCropPlantingSummariesForCropYear(_farm, _cropYear);

            // Get today's date to determine what to display for each field
            DateOnly today = DateOnly.FromDateTime(DateTime.Now);

            // Group by FieldID to handle fields with multiple plantings
            var fieldGroups = cropPlantingSummaries.GroupBy(s => s.FieldID);

            // GroupBy never yields an empty group, so First below always finds a planting.
            foreach (var fieldGroup in fieldGroups)
            {
                var fieldPlantings = fieldGroup.ToList();
                var firstPlanting = fieldPlantings.First(); // Get field info from first planting

                // Determine which plantings to show based on date range
                var selectedCrops = GetSelectedCropsForField(fieldPlantings, today);

                string fieldName = firstPlanting.FieldName;

                // Get planting descriptions (if any)
                var plantingDescriptions = selectedCrops
                    .Where(s => !string.IsNullOrEmpty(s.PlantingDescription))
                    .Select(s => s.PlantingDescription)
                    .Distinct()
                    .ToList();

                // For example, descriptions ["early", "late"] give " - early, late"; the suffix is
                // only appended when a crop name exists, otherwise the cell reads "no crop
                // specified".
                string plantingDescString = plantingDescriptions.Count > 0
                    ? " - " + string.Join(", ", plantingDescriptions)
                    : "";

                // Concatenate the currentcrop value found for any DateRanges into one value
                List<String> currentCropValLs = selectedCrops
                    .Where(s => !string.IsNullOrEmpty(s.CurrentCrop))
                    .Select(s => s.CurrentCrop)
                    .Distinct()
                    .ToList();
                string currentCropValTotal = currentCropValLs.Count > 0
                    ? string.Join(", ", currentCropValLs) + plantingDescString
                    : "no crop specified";

                // Area strings are joined as they are, so two plantings of 40 and 60 show "40,
                // 60"; identical strings collapse to one, and with no selected planting the
                // field's first Acres value is shown.
                List<String> cropAcresLs = selectedCrops
                    .Select(s => s.Acres)
                    .Distinct()
                    .ToList();
                string totalCropAcres = cropAcresLs.Count > 0
                    ? string.Join(", ", cropAcresLs)
                    : firstPlanting.Acres;

                // The suffix appears only when the field's unit differs from the farm's; a
                // hectares field on an acres farm shows "ha". The shown value itself is not
                // converted, only labelled.
                string acresUnit = firstPlanting.AcresUnit == "hectares" ? "ha" : "ac";
                if (firstPlanting.AcresUnit == _farm.AcresUnit)
                {
                    acresUnit = ""; // No conversion needed, omit unit string
                }

                // Save to ListView
                var item = new ListViewItem(_cropYear.ToString());
                item.SubItems.Add(fieldName);
                item.SubItems.Add(firstPlanting.LandLocation);
                // Trim drops the trailing space left when the suffix is empty.
                item.SubItems.Add($"{totalCropAcres} {acresUnit}".Trim());
                item.SubItems.Add($"{firstPlanting.AcresGPS} {acresUnit}".Trim());
                item.SubItems.Add(currentCropValTotal);
                listViewFieldList.Items.Add(item);

                // Save selected CropPlantingID(s) to list for double click editing purposes
                _cropPlantingList.Add(selectedCrops.Count > 0 ? selectedCrops.First().CropPlantingID : Guid.Empty);

                // Prepare math calcs below
                foreach (var selectedCrop in selectedCrops)
                {
                    // A value that fails to parse becomes 0, so empty or non-numeric areas add
                    // nothing to the total.
                    double.TryParse(selectedCrop.Acres, out double parsedAcres);
                    if (_farm.AcresUnit == selectedCrop.AcresUnit)
                    {
                        // Sum up acres
                        totalNominalHectaresOfCrops += parsedAcres;
                    }
                    else
                    {
                        // Convert units before summing
                        totalNominalHectaresOfCrops += CropRecordsPCL.Helper.AcresConverter.ConvertUnits(parsedAcres, selectedCrop.AcresUnit, _farm.AcresUnit);
                    }
                }

                // GPS area is added once per field, converted to the farm's unit when the field
                // uses a different one.
                if (!fieldsCounted.Contains(firstPlanting.FieldID))
                {
                    fieldsCounted.Add(firstPlanting.FieldID); // Mark the field so we don't double count

                    double.TryParse(firstPlanting.AcresGPS, out double parsedAcresGPS);
                    if (_farm.AcresUnit == firstPlanting.AcresUnit)
                    {
                        totalNominalHectaresOfFields += parsedAcresGPS;
                    }
                    else
                    {
                        totalNominalHectaresOfFields += CropRecordsPCL.Helper.AcresConverter.ConvertUnits(parsedAcresGPS, firstPlanting.AcresUnit, _farm.AcresUnit);
                    }
                }
            }

            // The crop total is rounded to a whole number and the GPS total keeps up to two
            // decimals, so 120.456 shows as "120" and "120.46".
            string area1Display = totalNominalHectaresOfCrops.ToString("F0");
            string area2Display = totalNominalHectaresOfFields.ToString("0.##");

            // Both totals are already in the farm's unit, so only the label words change with it.
            if (_farm.AcresUnit == "hectares")
            {
                toolStripLabelAcres.Text = $"Hectares={area1Display}, HectaresGPS={area2Display}";
            }
            else
            {
                toolStripLabelAcres.Text = $"Acres={area1Display}, AcresGPS={area2Display}";
            }
        }

        /// <summary>
        /// Determines which crop plantings to display for a field based on the current date.
        /// Rules:
        /// 1. If today is within any planting's date range, return all plantings active on today
        /// 2. Otherwise, if any planting starts in the future, return the earliest such planting
        /// 3. Otherwise, return the planting that ended most recently
        /// </summary>
        private List<CropPlanting_Summary> GetSelectedCropsForField(List<CropPlanting_Summary> summaries, DateOnly today)
        {
            // Check if today falls within any date range
            var currentPlantings = summaries.Where(s => today >= s.StartDate && today <= s.EndDate).ToList();
            // Both bounds are inclusive, so a planting that starts or ends today counts as
            // current.
            if (currentPlantings.Count > 0)
            {
                // Today is within at least one planting's date range
                // Return ALL plantings that are active on today's date
                return currentPlantings;
            }

            // Today is not within any date range
            // Find the first planting that starts in the future
            var futurePlanting = summaries
                .Where(s => s.StartDate > today)
                .OrderBy(s => s.StartDate)
                .FirstOrDefault();

            // When several plantings start on the same future date, OrderBy keeps input order and
            // the first of them is returned.
            if (futurePlanting != null)
            {
                // Return this future planting as a single-item list
                return new List<CropPlanting_Summary> { futurePlanting };
            }

            // Return the most recent planting (last one that ended)
            var past = summaries
                .Where(s => s.EndDate < today)
                .OrderByDescending(s => s.EndDate)
                .FirstOrDefault();

            // A non-empty result here is a single planting; the caller then records its ID for
            // double-click editing.
            if (past != null)
            {
                // Return this past planting as a single-item list
                return new List<CropPlanting_Summary> { past };
            }

            // Fallback: return empty list
            return new List<CropPlanting_Summary>();
        }

        /// <summary>
        /// The selected row's index looks up the planting ID in _cropPlantingList; rows whose field
        /// had no selected planting hold Guid.Empty and are ignored.
        /// </summary>
        private void listViewFieldList_DoubleClick(object sender, EventArgs e)
        {
            if (listViewFieldList.SelectedItems.Count > 0)
            {
                // Identify the item that was clicked on
                int index = listViewFieldList.SelectedItems[0].Index;
                var cropPlantingID = _cropPlantingList[index];

                if (cropPlantingID == Guid.Empty)
                {
                    return;
                }

                // The navigation state is saved before FieldID and CropPlantingID are overwritten,
                // and the field ID is read from the planting loaded from the database.
                _app.SaveNavigationState();
                CropPlanting crop = new CropPlanting(_app.Data.SelectedClientDeviceUser.dbinfo, cropPlantingID);
                _app.NavigationState.FieldID = crop.FieldID;
                _app.NavigationState.CropPlantingID = cropPlantingID;
                _app.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditCrop.ToString());
            }
        }

        /// <summary>
        /// Opens the crop planting editor as a tab in a separate WPF window, with the view model
        /// resolved from the current user's service provider.
        /// </summary>
        private void toolStripButtonEditFieldsAndCrops_Click(object sender, EventArgs e)
        {
            // New WPF window navigation call
            TabbedView_ViewModel tabbedVM = _app.GetWpfTabbedViewModel(null, null, false);
            FarmCropPlantingsViewModel tabVM = _app.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<FarmCropPlantingsViewModel>();
            tabVM.ShowTabCloseButton = false;
            tabVM.App = _app;
            tabVM.TabbedView = tabbedVM;
            tabbedVM.AddDocument(tabVM, "FarmCropPlantings {farm.FarmID}");

            // The window is sized from the main form, so a 1200 by 800 form gives a 960 by 600
            // window.
            int width = (int)Math.Floor(_app.MainForm.Width * 0.80);
            int height = (int)Math.Floor(_app.MainForm.Height * 0.75);
            _app.DisplayWPFWindow(tabbedVM, false, "Edit Crops",
                                System.Windows.ResizeMode.CanResizeWithGrip, tabbedVM.TabbedView_View,
                                tabbedVM, width, height, new List<ViewModelBase> { tabVM }, null, false);
            // The view model receives the navigation crop year and the loaded farm only after the
            // window has been displayed.
            tabVM.SetApp(_app.NavigationState.CropYear, _farm);
        }

        /// <summary>
        /// Text that does not parse leaves the navigation year unchanged but still refreshes, and
        /// RefreshCropData then uses the user's default crop year.
        /// </summary>
        private void toolStripComboBoxCropYear_TextChanged(object sender, EventArgs e)
        {
            if (!InhibitcomboBoxCropYearEvents)
            {
                int year = DateTime.Now.Year;
                if (int.TryParse(toolStripComboBoxCropYear.Text, out year))
                {
                    _app.NavigationState.CropYear = year;
                }
                RefreshCropData();
            }
        }

        private void toolStripButtonPrintCrops_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns without doing anything when there is no current user; the report covers this
        /// farm for the year last shown in the list.
        /// </summary>
        private void cropPlantingReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<IFarm> farmList = [_farm];
            ClientDeviceUser clientDeviceUser = _app.Data.SelectedClientDeviceUser;
            ICurrentUser currentUser = clientDeviceUser.CurrentUser;
            if (currentUser == null)
                return;
            var serviceProvider = currentUser.ServiceProvider;

            var cpLoader = serviceProvider.GetRequiredService<CropPlantingReportLoader>();
            CropPlantingReportXML report = cpLoader.LoadReport(farmList, _cropYear, clientDeviceUser);

            var launcher = serviceProvider.GetRequiredService<ReportsLauncher>();
            launcher.PrintAndLaunchPDF(report);
        }

        /// <summary>
        /// Same flow as the plain planting report, using the ownership report loader, which is not
        /// given the client device user.
        /// </summary>
        private void cropPlantingReportWithOwnershipToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<IFarm> farmList = [_farm];
            ICurrentUser currentUser = _app.Data.SelectedClientDeviceUser.CurrentUser;
            if (currentUser == null)
                return;
            var serviceProvider = currentUser.ServiceProvider;

            var cpLoader = serviceProvider.GetRequiredService<CropPlantingWithOwnershipReportLoader>();
            CropPlantingWithOwnershipReportXML report = cpLoader.LoadReport(farmList, _cropYear);

            var launcher = serviceProvider.GetRequiredService<ReportsLauncher>();
            launcher.PrintAndLaunchPDF(report);
        }

        private void splitContainerHeaderLeftRight_Panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }

        #region Events

        /// <summary>
        /// Exposed to the designer with a default of false; SubscribeEvents and UnsubscribeEvents
        /// read it to decide whether to add or remove handlers.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.DefaultValue(false)]
        public bool SubscribedToEvents
        {
            get { return _subscribedToEvents; }
            set { _subscribedToEvents = false; }
        }

        /// <summary>
        /// The guard keeps repeated SetAPP calls from adding the handlers twice; WeakEventManager
        /// holds them weakly, so the event source does not keep this control alive.
        /// </summary>
        public void SubscribeEvents()
        {
            if (!this.SubscribedToEvents)
            {
                System.Windows.WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.Field_EventArgs>.AddHandler(_app.crNotificationSource, "Field_Event", On_Field_Event);
                System.Windows.WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.CropPlanting_EventArgs>.AddHandler(_app.crNotificationSource, "CropPlanting_Event", On_CropPlanting_Event);
                System.Windows.WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.CropPlantingVariety_EventArgs>.AddHandler(_app.crNotificationSource, "CropPlantingVariety_Event", On_CropPlantingVariety_Event);
            }
            _subscribedToEvents = true;
        }

        /// <summary>
        /// Called from Dispose; removing uses the same event names and handlers that
        /// SubscribeEvents added.
        /// </summary>
        public void UnsubscribeEvents()
        {
            if (this.SubscribedToEvents)
            {
                System.Windows.WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.Field_EventArgs>.RemoveHandler(_app.crNotificationSource, "Field_Event", On_Field_Event);
                System.Windows.WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.CropPlanting_EventArgs>.RemoveHandler(_app.crNotificationSource, "CropPlanting_Event", On_CropPlanting_Event);
                System.Windows.WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.CropPlantingVariety_EventArgs>.RemoveHandler(_app.crNotificationSource, "CropPlantingVariety_Event", On_CropPlantingVariety_Event);
            }
            _subscribedToEvents = false;
        }

        /// <summary>
        /// Field events are queued onto the captured dispatcher and run later, while the two
        /// handlers below call RefreshCropData at once on whichever thread raises the event.
        /// </summary>
        public void On_Field_Event(object source, CropRecordsClientDB.Field_EventArgs args)
        {
            _dispatcher.BeginInvoke(new Action(RefreshCropData));
        }

        public void On_CropPlanting_Event(object source, CropRecordsClientDB.CropPlanting_EventArgs args)
        {
            // Only planting changes for the farm currently shown rebuild the list; field and
            // variety events refresh for any farm.
            if (args.FarmID == _farm.FarmID)
            {
                RefreshCropData();
            }
        }

        public void On_CropPlantingVariety_Event(object source, CropRecordsClientDB.CropPlantingVariety_EventArgs args)
        {
            RefreshCropData();
        }

        /// <summary>
        /// Handlers are removed before the components and base control are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.UnsubscribeEvents();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
