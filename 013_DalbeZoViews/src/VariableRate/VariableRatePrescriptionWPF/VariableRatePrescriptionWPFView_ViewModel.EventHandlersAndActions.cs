/*
 * Keeps a variable-rate prescription screen in step with database change notifications and runs
 * its user commands. The notification handlers work on the bound lists (legends, blends,
 * fertilizers, fertility plan products), the lazy loaders and the NPKS totals, and each first
 * checks that the event concerns this screen's company, farm, prescription or fertility plan.
 * Several actions share one sequence: copy the prescription with ToData, change the copy, write it
 * back with VariableRatePrescription_Manager.SetPrescriptionData, call Save, then reload zones or
 * refresh averages. Product lists and the matching lazy loader are changed together, so a changed
 * blend or fertilizer is read again from the database. The export actions write CSV files, and the
 * prescription export also stores a VariableRatePrescriptionExport record.
 */
using CropRecordsClientDB;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.VariableRate.VariableRatePrescription_SoilTests_WPF;
using DalbeZo.Views.VariableRate.VariableRatePrescriptionExportTypeView;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using RenraTec.CSV;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionWPF
{
    public partial class VariableRatePrescriptionWPFView_ViewModel: ViewModelBase, IValidationDataProvider
    {
        /// <summary>
        /// Detaches the five notification handlers from App.crNotificationSource. The
        /// SubscribedToEvents guard skips removal when nothing was attached, while the base call
        /// runs in every case so base-class cleanup still happens.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                // A new delegate for the same method on this instance compares equal to the one
                // that was added, so it can be used to find and remove the original registration.
                WeakEventManager<CREventSource, VariableRatePrescription_EventArgs>.RemoveHandler(App.crNotificationSource, "VariableRatePrescription_Event", new EventHandler<VariableRatePrescription_EventArgs>(On_VariableRatePrescription_Event));
                WeakEventManager<CREventSource, CompanyVRLegend_EventArgs>.RemoveHandler(App.crNotificationSource, "CompanyVRLegend_Event", new EventHandler<CompanyVRLegend_EventArgs>(On_CompanyVRLegend_Event));
                WeakEventManager<CREventSource, Blend_EventArgs>.RemoveHandler(App.crNotificationSource, "Blend_Event", new EventHandler<Blend_EventArgs>(On_Blend_Event));
                WeakEventManager<CREventSource, Fertilizer_EventArgs>.RemoveHandler(App.crNotificationSource, "Fertilizer_Event", new EventHandler<Fertilizer_EventArgs>(On_Fertilizer_Event));
                WeakEventManager<CREventSource, FertilityPlanBlend_EventArgs>.RemoveHandler(App.crNotificationSource, "FertilityPlanBlend_Event", new EventHandler<FertilityPlanBlend_EventArgs>(On_FertilityPlanBlend_Event));

            }

            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Mirrors company legend changes into the Legends combo list, ignoring events for other
        /// companies. Create appends an entry, Update renames matching entries, Destroy removes
        /// one; any other verb is ignored.
        /// </summary>
        private void On_CompanyVRLegend_Event(object sender, CompanyVRLegend_EventArgs e)
        {
            if (e.CompanyID == company.CompanyID)
            {
                if (e.EventTypeVerb == CREventTypeVerb.Create)
                {
                    // The legend is loaded from the database by its ID, so the displayed name
                    // comes from the stored record and not from the event.
                    CompanyVRLegend compVRLegend = new CompanyVRLegend(company.DBInfo, e.CompanyVRLegendID);
                    var newVM = new UnLinkedComboBoxTextAndIDViewModel(compVRLegend.LegendDataObject.LegendName, compVRLegend.CompanyVRLegendID);
                    Legends.Add(newVM);
                }
                else if (e.EventTypeVerb == CREventTypeVerb.Update)
                {

                    // Every entry with a matching ID is renamed, and the legend record is reloaded
                    // once for each match.
                    foreach(UnLinkedComboBoxTextAndIDViewModel unlinkedcombo in Legends)
                    {
                        if (unlinkedcombo.ID == e.CompanyVRLegendID)
                        {
                            CompanyVRLegend comp = new CompanyVRLegend(company.DBInfo, e.CompanyVRLegendID);
                            VariableRateLegend_Data_V1 legend = comp.LegendDataObject;
                            unlinkedcombo.Text = legend.LegendName;
                        }
                    }
                }
                else if (e.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    // Matches are found first and the removal happens after the loop, so Legends
                    // is not changed while it is being enumerated. If several entries share the
                    // ID, only the last one found is removed.
                    UnLinkedComboBoxTextAndIDViewModel compVM = null;
                    foreach (UnLinkedComboBoxTextAndIDViewModel unlinkedcombo in Legends)
                    {
                        if (unlinkedcombo.ID == e.CompanyVRLegendID)
                        {
                            compVM = unlinkedcombo;
                        }
                    }

                    if (compVM != null)
                    {
                        Legends.Remove(compVM);
                    }

                }



            }
        }

        /// <summary>
        /// Does nothing while no prescription is loaded. An update to the shown prescription
        /// reloads it and refreshes its averages, totals and mod names. An update to any other
        /// prescription leaves this one unreloaded and recalculates NPKS with every prescription on
        /// the field. Create and Destroy events are ignored.
        /// </summary>
        public void On_VariableRatePrescription_Event(object Source, VariableRatePrescription_EventArgs args)
        {
            if (prescription != null)
            {
                if (prescription.VariableRatePrescriptionID == args.VariableRatePrescriptionID)
                {
                    if (args.EventTypeVerb == CREventTypeVerb.Update)
                    {
                        // Reload runs first so that RefreshAverages and ToData read the saved
                        // state rather than the copy held in memory.
                        prescription.Reload();
                        RefreshAverages(false);
                        VariableRatePrescription_Data_V1 prescriptionData = (VariableRatePrescription_Data_V1)prescription.ToData();
                        RefreshNPKSAverages(prescriptionData, null);

                        // NPKSTotalsCropYear is taken from the record only when another screen
                        // raised the change; when this screen raised it, the value it already
                        // holds is kept.
                        if (args.SourceScreen != SourceScreen)
                            NPKSTotalsCropYear = prescription.NPKSTotalsCropYear;

                        // One name for each mod, in the order the data stores them.
                        ModNames = prescriptionData.Mods.Select(x => x.Name).ToList();
                    }
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    // Uses the in-memory data of this prescription; it is not reloaded, because
                    // the event was about a different one.
                    IVariableRatePrescription_Data prescription_Data = prescription.ToData();
                    RefreshNPKSAverages((VariableRatePrescription_Data_V1)prescription_Data, null);

                    List<VariableRatePrescription> prescriptions = FieldManager.VariableRatePrescriptions(_field);

                    RecalculateNPKS((VariableRatePrescription_Data_V1)prescription_Data, prescriptions);

                }
            }
        }

        /// <summary>
        /// Applies blend changes for the current farm only, and nothing is done while _farm is
        /// null. Create adds a sorted row; Update drops obsolete blends or refreshes the rest, then
        /// recalculates NPKS; Destroy removes the row. In each case the lazy loader's entry for
        /// that blend is evicted.
        /// </summary>
        public void On_Blend_Event(object Source, Blend_EventArgs args)
        {
            if (_farm != null)
            {
                if (args.FarmID == _farm.FarmID)
                {
                    if (args.EventTypeVerb == CREventTypeVerb.Create)
                    {
                        // The row carries the description, the type label "Blend", the ID and the
                        // VR short name.
                        Blend blend = new Blend(dbinfo, args.BlendID);
                        VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel vm = new VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel();
                        vm.SetReport(blend.DBInfo, blend.Description, "Blend", blend.BlendID, blend.VRShortName);
                        AllBlends.Add(vm);
                        BindingListHelper.Sort(AllBlends);
                    }
                    else if (args.EventTypeVerb == CREventTypeVerb.Update)
                    {
                        Blend blend = new Blend(dbinfo, args.BlendID);
                        // An obsolete blend is removed from the list just as a destroyed one would
                        // be.
                        if (blend.Obsolete)
                        {
                            ViewModelBase_Manager.RemoveMatchingItems(AllBlends, args.BlendID);
                            // Evicting the cached entry makes the next lazy load read the blend
                            // from the database again.
                            _blendLazyLoader.RemoveByID(args.BlendID);
                        }
                        else
                        {
                            ViewModelBase_Manager.RefreshMatchingItems(AllBlends, args.BlendID);
                            _blendLazyLoader.RemoveByID(args.BlendID);
                        }

                        List<VariableRatePrescription> prescriptions = FieldManager.VariableRatePrescriptions(_field);

                        // No single prescription's data is passed; the recalculation gets the list
                        // of every prescription on the field.
                        RecalculateNPKS(null, prescriptions);

                        BindingListHelper.Sort(AllBlends);

                        
                    }
                    else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                    {
                        ViewModelBase_Manager.RemoveMatchingItems(AllBlends, args.BlendID);
                        _blendLazyLoader.RemoveByID(args.BlendID);
                    }
                }
            }
        }

        /// <summary>
        /// Same handling as for blends, but there is no farm check, so every fertilizer event
        /// changes AllFertilizers.
        /// </summary>
        public void On_Fertilizer_Event(object Source, Fertilizer_EventArgs args)
        {
            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                Fertilizer fertilizer = new Fertilizer(dbinfo, args.FertilizerID);
                VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel vm = new VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel();
                vm.SetReport(fertilizer.DBInfo, fertilizer.FertilizerName, "Fertilizer", fertilizer.FertilizerID, fertilizer.VRShortName);
                AllFertilizers.Add(vm);
                BindingListHelper.Sort(AllFertilizers);
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                // Loaded from the database so that the Obsolete flag reflects its saved state.
                Fertilizer fertilizer = new Fertilizer(dbinfo, args.FertilizerID);

                if (fertilizer.Obsolete)
                {
                    ViewModelBase_Manager.RemoveMatchingItems(AllFertilizers, args.FertilizerID);
                    _fertilizerLazyLoader.RemoveByID(args.FertilizerID);
                }
                else
                {
                    ViewModelBase_Manager.RefreshMatchingItems(AllFertilizers, args.FertilizerID);
                    _fertilizerLazyLoader.RemoveByID(args.FertilizerID);
                }

                List<VariableRatePrescription> prescriptions = FieldManager.VariableRatePrescriptions(_field);

                // Totals are recalculated over all prescriptions on the field after the list has
                // been changed.
                RecalculateNPKS(null, prescriptions);

                BindingListHelper.Sort(AllFertilizers);
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                ViewModelBase_Manager.RemoveMatchingItems(AllFertilizers, args.FertilizerID);
                _fertilizerLazyLoader.RemoveByID(args.FertilizerID);
            }
        }

        /// <summary>
        /// Handles changes to products on the fertility plan tied to this crop planting; events for
        /// any other plan, or when no plan is attached, are ignored. The plan is reached by casting
        /// the interface to FertilityPlanCropPlanting.
        /// </summary>
        public void On_FertilityPlanBlend_Event(object Source, FertilityPlanBlend_EventArgs args)
        {
            IFertilityPlanCropPlanting fertilityplancp = cropPlanting.GetFertilityPlanCropPlanting();
            if (fertilityplancp != null)
            {
                FertilityPlan fp = ((FertilityPlanCropPlanting)fertilityplancp).FertilityPlan;
                if (fp != null)
                {
                    if (fp.FertilityPlanID == args.FertilityPlanID)
                    {
                        if (args.EventTypeVerb == CREventTypeVerb.Create)
                        {
                            FertilityPlanBlend fpb = new FertilityPlanBlend(dbinfo, args.FertilityPlanBlendID);
                            VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel vm = new VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel();

                            // A plan entry refers to a blend or to a fertilizer, and the blend is
                            // checked first. If both IDs are empty, the new row is dropped and the
                            // list is only re-sorted.
                            if (fpb.BlendID != Guid.Empty)
                            {
                                Blend blend = fpb.Blend;
                                vm.SetReport(dbinfo, blend.Description, "Blend", blend.BlendID, blend.VRShortName);
                                ProductsOnFertilityPlan.Add(vm);

                            }
                            else if (fpb.FertilizerID != Guid.Empty)
                            {
                                Fertilizer fertilizer = fpb.Fertilizer;
                                vm.SetReport(dbinfo, fertilizer.FertilizerName, "Fertilizer", fertilizer.FertilizerID, fertilizer.VRShortName);
                                ProductsOnFertilityPlan.Add(vm);
                            }

                            BindingListHelper.Sort(ProductsOnFertilityPlan);

                        }
                        else if (args.EventTypeVerb == CREventTypeVerb.Update)
                        {
                            FertilityPlanBlend fpb = new FertilityPlanBlend(dbinfo, args.FertilityPlanBlendID);

                            // Update removes then re-adds. Rows matching either ID from the event
                            // are removed and both cache entries are evicted, so a change from a
                            // blend to a fertilizer or back leaves no stale row.
                            ViewModelBase_Manager.RemoveMatchingItems(ProductsOnFertilityPlan, args.FertilizerID);
                            ViewModelBase_Manager.RemoveMatchingItems(ProductsOnFertilityPlan, args.BlendID);
                            _blendLazyLoader.RemoveByID(args.BlendID);
                            _fertilizerLazyLoader.RemoveByID(args.FertilizerID);

                            // A synced delete arrives as an update with Deleted set, so that
                            // entry is not added back.
                            VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel vm = new VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel();
                            if (!fpb.Deleted && fpb.BlendID != Guid.Empty)
                            {
                                Blend blend = fpb.Blend;
                                vm.SetReport(dbinfo, blend.Description, "Blend", blend.BlendID, blend.VRShortName);
                                ProductsOnFertilityPlan.Add(vm);
                            }
                            else if (!fpb.Deleted && fpb.FertilizerID != Guid.Empty)
                            {
                                Fertilizer fertilizer = fpb.Fertilizer;
                                vm.SetReport(dbinfo, fertilizer.FertilizerName, "Fertilizer", fertilizer.FertilizerID, fertilizer.VRShortName);
                                ProductsOnFertilityPlan.Add(vm);
                            }

                            // After the entry is re-added or dropped, NPKS is recalculated over
                            // all prescriptions on the field and the list is re-sorted.
                            List<VariableRatePrescription> prescriptions = FieldManager.VariableRatePrescriptions(_field);

                            RecalculateNPKS(null, prescriptions);

                            BindingListHelper.Sort(ProductsOnFertilityPlan);
                        }
                        else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                        {
                            // Destroy removes by both event IDs and evicts both cache entries, and
                            // does not load the plan entry.
                            ViewModelBase_Manager.RemoveMatchingItems(ProductsOnFertilityPlan, args.FertilizerID);
                            ViewModelBase_Manager.RemoveMatchingItems(ProductsOnFertilityPlan, args.BlendID);
                            _blendLazyLoader.RemoveByID(args.BlendID);
                            _fertilizerLazyLoader.RemoveByID(args.FertilizerID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The list is cleared before it is filled, so opening the popup again does not add each
        /// default twice. The popup is shown only after the contact's defaults are loaded.
        /// </summary>
        private void InsertYieldGoalAction()
        {
            ViewModelBase_Manager.ClearBindingList(VariableRateYieldDefaults);

            foreach (VariableRateYieldDefault variableRateYieldDefault in CropRecordsClientDB.Contact_Manager.VariableRateYieldDefaults(_clientDeviceUser.Contact))
            {
                VariableRateYieldDefaults.Add(variableRateYieldDefault);
            }
            
            ShowYieldGoalsPopup = true;
        }

        private void CloseYieldGoalsPopupAction()
        {
            ShowYieldGoalsPopup = false;
        }

        /// <summary>
        /// Opens the yield default editor in the tabbed view; with no TabbedView nothing happens.
        /// </summary>
        private void EditStandardYieldGoalsAction()
        {
            if (TabbedView != null)
            {
                _yieldDefaultWPFViewTabNavigator.DisplayYieldDefaultEditorWPF(TabbedView);
            }
        }
        /// <summary>
        /// Copies the first ten yield goals of the chosen default into the prescription and saves
        /// it. If the default's data is not the V1 type, nothing is copied, but the zones are still
        /// reloaded and the popup still closes.
        /// </summary>
        private async Task SelectYieldDefaultAction(VariableRateYieldDefault variableRateYieldDefault)
        {
            IVariableRateYieldDefault_Data yieldDefaultData = variableRateYieldDefault.GetYieldDefaultData();

            if (yieldDefaultData is CropRecordsClientDB.VariableRateYieldDefault_Data_V1)
            {
                CropRecordsClientDB.VariableRateYieldDefault_Data_V1 variableRateYieldDefaultData = (CropRecordsClientDB.VariableRateYieldDefault_Data_V1)yieldDefaultData;

                VariableRatePrescription_Data_V1 prescriptionData = (VariableRatePrescription_Data_V1)prescription.ToData();

                // Both YieldGoals arrays must hold at least ten values.
                for (int i=0;i<10;i++)
                {
                    prescriptionData.YieldGoals[i] = variableRateYieldDefaultData.YieldGoals[i];
                }

                // SetPrescriptionData must come before Save, or Save would write the data that was
                // stored before the copy.
                VariableRatePrescription_Manager.SetPrescriptionData(prescription, prescriptionData);
                prescription.Save();
                
            }

            // Zone view models reload so they show the newly saved goals.
            foreach (VariableRatePrescriptionWPFView_Zone_ViewModel vm in Zones)
            {
                vm.Reload();
            }


            ShowYieldGoalsPopup = false;
        }

        /// <summary>
        /// Passed as the callback to the yield target auto-generator. It uses the same copy, write
        /// back, save and reload steps as choosing a default, and it requires yieldTargets to have
        /// at least ten entries.
        /// </summary>
        private void UpdateYieldGoals(double[] yieldTargets)
        {
            VariableRatePrescription_Data_V1 prescriptionData = (VariableRatePrescription_Data_V1)prescription.ToData();

            for (int i = 0; i < 10; i++)
            {
                    prescriptionData.YieldGoals[i] = yieldTargets[i];
            }

            VariableRatePrescription_Manager.SetPrescriptionData(prescription, prescriptionData);
            prescription.Save();

            foreach (VariableRatePrescriptionWPFView_Zone_ViewModel vm in Zones)
            {
                vm.Reload();
            }

        }


        /// <summary>
        /// Awaits the generator tab and hands it UpdateYieldGoals, which is how generated targets
        /// reach the prescription.
        /// </summary>
        private async Task AutoGenerateTargetYieldsAction()
        {
            if (TabbedView != null)
            {
                await _yieldTargetAutoGeneratorTabNavigator.DisplayYieldTargetAutoGenerator(TabbedView, _clientDeviceUser, prescription, UpdateYieldGoals);
            }

        }

        private void EditLayerDefaultsAction()
        {
            _variableRateLayerDefaultEditorDialogTabNavigator.DisplayVariableRateLayerDefaultEditorDialog();
        }

        /// <summary>
        /// ShowExportValidationDialogs returning true stops the export, as does having no
        /// prescription. The suggested file name is PrescriptionFileName with dots replaced by
        /// underscores plus ".csv", so "North 1.2" becomes "North 1_2.csv".
        /// </summary>
        private void ExportCSVAction()
        {
            if (ShowExportValidationDialogs())
                return;
            if (prescription == null)
                return;
            string _prescriptionfileName = prescription.PrescriptionFileName;
            var dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.Filter = "CSV Files(*.csv)|*.csv|All Files(*.*)|*.*";
            // Replacing the dots means that, apart from the ".csv" added below, the suggested name
            // holds no other dot that could look like an extension.
            _prescriptionfileName = _prescriptionfileName.Replace(".", "_");
            dialog.FileName = _prescriptionfileName + ".csv";
            bool? result = dialog.ShowDialog();
            if (result == true)
            {
                var filePath = dialog.FileName;
                if (filePath != "")
                {
                    VariableRatePrescription_Manager.SaveCSVFile(prescription, filePath);

                    // The file is read back after it is written, so the stored export holds the
                    // same text that went to disk.
                    string csv = System.IO.File.ReadAllText(filePath);

                    VariableRatePrescriptionExport vrpt = new VariableRatePrescriptionExport(prescription.DBInfo);
                    vrpt.FarmID = prescription.CropPlanting.FarmID;
                    vrpt.FieldID = prescription.FieldID;
                    vrpt.CropPlantingID = prescription.CropPlantingID;
                    vrpt.VariableRatePrescriptionID = prescription.VariableRatePrescriptionID;
                    vrpt.FarmContactID = App.NavigationState.FarmContactID;
                    // The time stamp is recorded as UTC ticks.
                    vrpt.ExportTimeStampTicks = DateTime.UtcNow.Ticks;
                    vrpt.PrescriptionType = prescription.GetExportType();
                    // When the prescription's export type is "Other", the user picks one in the
                    // Export Type window, and the chosen value is read from its view model once
                    // DisplayWPFWindow returns.
                    if (vrpt.PrescriptionType == "Other")
                    {
                        VariableRatePrescriptionExportType_View_ViewModel viewModel = new VariableRatePrescriptionExportType_View_ViewModel();
                        viewModel.SetApp(App);
                        App.DisplayWPFWindow(null, true, "Export Type", ResizeMode.NoResize, new VariableRatePrescriptionExportType_View(), viewModel, 400, 100);
                        vrpt.PrescriptionType = viewModel.ExportType;
                    }
                    vrpt.Description = "";
                    vrpt.ExportedCSV = csv;
                    vrpt.Obsolete = false;
                    // Stores the underscore-adjusted name without the ".csv" suffix, next to the
                    // full path the user chose.
                    vrpt.PrescriptionFileName = _prescriptionfileName;
                    vrpt.DestinationFilePath = filePath;
                    vrpt.Save();

                }
            }
        }

        /// <summary>
        /// Writes a thirteen-column CSV to filePath: zone ID, acres, yield goal and unit, followed
        /// by soil test values. For each soil test row it adds two rows that pair that test with
        /// the zone at the same index.
        /// </summary>
        public void ExportYieldCSVAction(string filePath)
        {
            var csvFile = new CRCSV();
            List<string> headings = new List<string>();
            headings.Add("Zone ID");
            headings.Add("Zone Acres");
            headings.Add("Yield Goal");
            headings.Add("Yield Goal Units");
            headings.Add("N");
            headings.Add("P");
            headings.Add("K");
            headings.Add("S");
            headings.Add("OM%");
            headings.Add("pH");
            headings.Add("Salinity");
            headings.Add("Cu");
            headings.Add("Zn");
            csvFile.AddHeadings(headings);

            List<string> PlannedYields = new List<string>();

            int i = 0;            

            // Save is only reached inside the loop, so when Zones or the soil test rows are null
            // or empty, no file is written.
            if (Zones != null && SoilTestsViewModel.Rows != null)
            {

                foreach (VariableRatePrescriptionWPFView_Zone_ViewModel zone in Zones)
                {
                    // Takes the text before the first '-' of TotalNPKS, so "120-40-30-15" gives
                    // "120".
                    PlannedYields.Add(zone.TotalNPKS.Split('-')[0]);
                }

                foreach (VariableRatePrescriptionSoilTests_WPFView_Row_ViewModel test in this.SoilTestsViewModel.Rows)
                {                    
                    List<string> suppressed = new List<string>();
                    // Zones is indexed by soil test position, so Zones needs at least as many
                    // entries as there are soil test rows.
                    suppressed.Add(Zones[i].ZoneNum.ToString());
                    suppressed.Add(Zones[i].Acres);
                    suppressed.Add(Zones[i].YieldGoal);
                    suppressed.Add(YieldGoalUnit);
                    suppressed.Add(test.N);
                    // Only the digits of the P value are kept, so "<15" becomes "15".
                    suppressed.Add(new string(test.P.Where(char.IsDigit).ToArray()));
                    suppressed.Add(test.K);
                    suppressed.Add(test.S);
                    suppressed.Add(test.OMPercent);
                    suppressed.Add(test.PH);
                    suppressed.Add(test.Salinity);
                    suppressed.Add(test.Cu);
                    suppressed.Add(test.Zn);
                    csvFile.AddRow(suppressed);

                    List<string> planned = new List<string>();
                    planned.Add(Zones[i].ZoneNum.ToString());
                    planned.Add(Zones[i].Acres);
                    planned.Add(Zones[i].YieldGoal);
                    planned.Add(YieldGoalUnit);
                    planned.Add(test.N);
                    planned.Add(new string(test.P.Where(char.IsDigit).ToArray()));
                    planned.Add(test.K);
                    planned.Add(test.S);
                    planned.Add(test.OMPercent);
                    planned.Add(test.PH);
                    planned.Add(test.Salinity);
                    planned.Add(test.Cu);
                    planned.Add(test.Zn);
                    csvFile.AddRow(planned);
                    i++;


                    csvFile.Save(filePath);
                }               
            }

            
        }

        /// <summary>
        /// Opens the trace view for the first VR calculation only; nothing happens when there are
        /// no calculations or no TabbedView.
        /// </summary>
        private void AutoVRTraceAction()
        {
            if (VRCalcs.Count > 0)
            {
                VariableRatePrescriptionWPFView_VRCalc_ViewModel vrcalcViewModel = VRCalcs[0];
                if (TabbedView != null)
                {
                    _vrCalcWPFViewTabNavigator.DisplayVRCalcViewWPF(TabbedView, vrcalcViewModel.VRCalc);
                }
            }

        }

        /// <summary>
        /// Opens the CSV export history for the current prescription; nothing happens without a
        /// TabbedView.
        /// </summary>
        private void ViewCSVExportHistoryAction()
        {
            if (TabbedView != null)
            {
                _variableRatePrescripitionExportHistoryViewTabNavigator.DisplayVRPrescriptionCSVExportHistory(TabbedView, prescription);
            }
        }

        /// <summary>
        /// Opens the company legend editor for the current company in TabbedView.
        /// </summary>
        private void EditVRLegendsAction()
        {
            _companyVRLegendsViewTabNavigator.DisplayCompanyVRLegendsView(TabbedView, company);
        }

        /// <summary>
        /// Ignores null and any selection that is not a legend combo entry, and passes the entry's
        /// text and ID to SetLegend.
        /// </summary>
        private async Task ChooseLegendAction(ViewModelBaseWPF vm)
        {
            if (vm != null && vm is UnLinkedComboBoxTextAndIDViewModel)
            {
                UnLinkedComboBoxTextAndIDViewModel unlinkedCombo = (UnLinkedComboBoxTextAndIDViewModel)vm;
                SetLegend(unlinkedCombo.Text, unlinkedCombo.ID);
            }
        }

        /// <summary>
        /// Chooses the legend by name. "Standard 10 Zone" passes an empty name to
        /// SetStandardLegend, the other listed preset names are passed as they are, and any other
        /// name is treated as a company legend looked up by legendID.
        /// </summary>
        private void SetLegend(string legendName, Guid legendID)
        {
            //Attach a legend to a prescription.
            VariableRatePrescription_Data_V1 prescriptiondata = (VariableRatePrescription_Data_V1)
                prescription.ToData();

            // Handle standard VR preset legends

            if (legendName == "Standard 10 Zone")
            {
                SetStandardLegend(prescriptiondata, "");
            }
            else if (legendName == "Standard 1 Zone" || legendName == "Standard 2 Zone" || legendName == "Standard 3 Zone" || legendName == "Standard 4 Zone" || legendName == "Standard 5 Zone" || legendName == "Standard 6 Zone" || legendName == "Standard 7 Zone" || legendName == "Standard 8 Zone" || legendName == "Standard 9 Zone" || legendName == "Imagery 10 Zone" || legendName == "ElnoRex 10 Zone")
            {
                SetStandardLegend(prescriptiondata, legendName);
            }
            else
            {
                //assign to Company VR Legend for handling of custom VR Legends/Legends
                CompanyVRLegend companyVRLegend = new CompanyVRLegend(company.DBInfo, legendID);
                // When no company legend exists with that ID, the prescription is left unchanged.
                if (companyVRLegend.ExistsInDatabase)
                {
                    // Compares the stored legend text, so choosing the legend already applied
                    // skips the save and every refresh.
                    if (prescriptiondata.LegendColors != companyVRLegend.LegendData)
                    {
                        prescriptiondata.LegendColors = companyVRLegend.LegendData;
                        prescriptiondata.NumberOfZones = companyVRLegend.LegendDataObject.GetNumberOfZones();
                        VariableRatePrescription_Manager.SetPrescriptionData(prescription, prescriptiondata);
                        prescription.Save();
                        // The legend is parsed again from the saved text so the zone display uses
                        // exactly what was stored.
                        VariableRateLegend_Data_V1 legend = VariableRateLegend_Data_V1.Load(prescriptiondata.LegendColors);

                        // The backing fields are set directly and one change notification is
                        // raised for NumberOfZones; five zones gives "5 Zone". Zones are rebuilt
                        // before the averages and NPKS are refreshed, and the legend is applied
                        // last.
                        numZones = prescriptiondata.NumberOfZones;
                        numberOfZones = string.Format("{0} Zone", prescriptiondata.NumberOfZones);
                        RaisePropertyChanged("NumberOfZones");
                        LoadZones(null);
                        RefreshAverages(false);
                        RefreshNPKSAverages(prescriptiondata, null);
                        SetLegend(legend, numZones);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the preset legend by name and applies it only when its text differs from the
        /// legend stored on the prescription. It then runs the same save, zone count, zone reload
        /// and refresh sequence as a company legend.
        /// </summary>
        private void SetStandardLegend(VariableRatePrescription_Data_V1 prescriptiondata, string newLegendName)
        {
            VariableRateLegend_Data_V1 data = null;
            data = VariableRateLegend_Data_V1.Load(newLegendName);
            if (prescriptiondata.LegendColors != data.ToString())
            {
                prescriptiondata.LegendColors = data.ToString();
                prescriptiondata.NumberOfZones = data.GetNumberOfZones();
                VariableRatePrescription_Manager.SetPrescriptionData(prescription, prescriptiondata);
                prescription.Save();
                VariableRateLegend_Data_V1 legend = VariableRateLegend_Data_V1.Load(prescriptiondata.LegendColors);

                numZones = prescriptiondata.NumberOfZones;
                numberOfZones = string.Format("{0} Zone", prescriptiondata.NumberOfZones);
                RaisePropertyChanged("NumberOfZones");
                LoadZones(null);
                RefreshAverages(false);
                RefreshNPKSAverages(prescriptiondata, null);
                SetLegend(legend, numZones);
            }
        }

        /// <summary>
        /// Sets PrescriptionType from the chosen entry's text; any selection that is not a text
        /// combo entry is ignored.
        /// </summary>
        private async Task ChoosePrescriptionTypeAction(ViewModelBaseWPF vm)
        {
            UnLinkedComboBoxTextViewModel uvm = vm as UnLinkedComboBoxTextViewModel;
            if (uvm != null)
            {
                PrescriptionType = uvm.Text;
            }

        }

        /// <summary>
        /// Rebuilds the fixed list of four prescription types, clearing it first so that repeated
        /// calls do not add duplicates.
        /// </summary>
        private void GetPrescriptionTypes()
        {
            ViewModelBase_Manager.ClearBindingList(PrescriptionTypes);
            PrescriptionTypes.Add(new UnLinkedComboBoxTextViewModel("VR Seed and Fertilizer"));
            PrescriptionTypes.Add(new UnLinkedComboBoxTextViewModel("VR Fungicide - Imagery"));
            PrescriptionTypes.Add(new UnLinkedComboBoxTextViewModel("VR Fungicide - SWAT MAPS"));
            PrescriptionTypes.Add(new UnLinkedComboBoxTextViewModel("VR Fungicide - SWAT CAM"));
        }
    }
}
