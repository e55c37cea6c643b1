/*
 * Exports a chosen set of variable-rate prescriptions and prescription groups to files, records
 * each export in the database, and builds a summary message for the user. Init must run first: it
 * stores the farm and user that the database records and the administrator check read, and passes
 * them on to the generator. RunExport materialises the inputs, sets conversion factors around a
 * background run of ExportPrescriptions, and clears them in a finally block. ExportPrescriptions
 * drives the per-item generators, which share skip and error collections and bump a progress
 * counter. It then merges their statuses and turns the collections into the final message.
 */
using DalbeZo.Views.Reports.VariableRateMapReportWPF;
using CropRecordsClientDB;
using CropRecordsPCL.Helper.VariableRate;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.VariableRate.Prescriptions;
using CropRecordsPCL.Prescriptions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using RenraTec.Prescriptions;
using VariableRatePrescriptionGenerator = DalbeZo.Views.Reports.VariableRateMapReportWPF.VariableRatePrescriptionGenerator;

namespace DalbeZo.Views.VariableRate.RxExportWizard.Service
{
    [CropRecordsPCL.SRDITransient]
    public class RxExportWizard_ExportService
    {
        /// <summary>
        /// Generator injected through the constructor and initialised in Init. It writes every
        /// prescription, group and task-data file in this class.
        /// </summary>
        private VariableRatePrescriptionGenerator gbu;
        /// <summary>
        /// Set only by Init. TrackExportedPrescription reads it for the FarmID and farm contact of
        /// each database record.
        /// </summary>
        private CropRecordsClientDB.Farm_Desktop _farm;
        /// <summary>
        /// Set only by Init. ExportPrescriptions reads it for the administrator check, and
        /// TrackExportedPrescription uses it for the database connection info and contact.
        /// </summary>
        private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;
        /// <summary>
        /// Progress counter that RunExport resets. IncrementExported adds one after each file
        /// generated without an exception.
        /// </summary>
        private int _exportedCount;
        /// <summary>
        /// Denominator for progress events: the number of prescriptions plus the number of groups
        /// passed to RunExport.
        /// </summary>
        private int _totalCount;

        /// <summary>
        /// Raised from IncrementExported, which runs inside the Task.Run started by RunExport, so
        /// handlers are invoked on that background thread.
        /// </summary>
        public event EventHandler<ExportProgressEventArgs> ExportProgressChanged;

        public RxExportWizard_ExportService(VariableRatePrescriptionGenerator variableRatePrescriptionGenerator)
        {
            gbu = variableRatePrescriptionGenerator;
        }

        /// <summary>
        /// Must be called before RunExport, because the export path reads _farm and
        /// _clientDeviceUser without null checks.
        /// </summary>
        public void Init(CropRecordsClientDB.Farm_Desktop farm, CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
        {
            _farm = farm;
            _clientDeviceUser = clientDeviceUser;
            gbu.Init(farm, clientDeviceUser);
        }

        /// <summary>
        /// The returned status comes from GetLowestStatus over the individual and group passes. The
        /// message is the text built by BuildResultMessage.
        /// </summary>
        public async Task<(RxExportStatus status, string resultMessage)> RunExport(
            IEnumerable<Prescription_Dto> targetPrescriptions,
            IEnumerable<PrescriptionGroup_Dto> targetPrescriptionGroups,
            PrescriptionExportSettingsDto exportSettings)
        {
            _exportedCount = 0;
            // Both sequences are counted before they are copied to lists, so each is enumerated
            // twice.
            _totalCount = targetPrescriptions.Count() + targetPrescriptionGroups.Count();

            var status = RxExportStatus.Failed;
            string resultMessage = string.Empty;

            // The lists are the same instances passed to the conversion-factor calls and to the
            // export, so the setting and clearing act on the items that were exported.
            var prescriptionsList = targetPrescriptions.ToList();
            var groupsList = targetPrescriptionGroups.ToList();

            //Set conversion factors before export, clear after export, with finally block to ensure it always gets cleared
            IconNH3RateAdjuster.SetConversionFactors(prescriptionsList, groupsList, exportSettings);
            try
            {
                // The export work, including any message boxes it opens, runs on a thread-pool
                // thread. RunExport's caller resumes only after that work completes.
                await Task.Run(async () =>
                {
                    (status, resultMessage) = await ExportPrescriptions(prescriptionsList, groupsList, exportSettings).ConfigureAwait(false);
                });
            }
            finally
            {
                // Runs even when the export throws, so conversion factors set above do not remain
                // on the DTOs after this call.
                IconNH3RateAdjuster.ClearConversionFactors(prescriptionsList, groupsList);
            }

            return (status, resultMessage);
        }

        private async Task<(RxExportStatus status, string resultMessage)> ExportPrescriptions(
            List<Prescription_Dto> targetPrescriptions,
            List<PrescriptionGroup_Dto> targetPrescriptionGroups,
            PrescriptionExportSettingsDto exportSettings)
        {
            // Error and skip collections are created once here and filled by whichever generator
            // passes run. BuildResultMessage later reads them all together.
            Dictionary<Prescription_Dto, string> prescriptionsWithErrors = new Dictionary<Prescription_Dto, string>();
            Dictionary<PrescriptionGroup_Dto, string> prescriptionGroupsWithErrors = new Dictionary<PrescriptionGroup_Dto, string>();
            List<PrescriptionGroup_Dto> skippedGroups = new List<PrescriptionGroup_Dto>();
            List<Prescription_Dto> skippedPrescriptions = new List<Prescription_Dto>();
            var status = RxExportStatus.Failed;

            // Every format runs GenerateSingle + GenerateGroup, and also runs GenerateTaskData for AGNav when in Admin
            if (exportSettings.ExportFormat == CropRecordsPCL.SwatConstants.MachineControllers.ExportFormats.ExportFormat.AGNav)
            {
                // Each pass returns its own status, and GetLowestStatus combines them.
                RxExportStatus singleStatus; //Individual Prescriptions
                RxExportStatus groupStatus; //Groups
                (singleStatus) = await GenerateSinglePrescriptions(targetPrescriptions, skippedPrescriptions, prescriptionsWithErrors, exportSettings);
                (groupStatus) = await GenerateGroupPrescriptions(targetPrescriptionGroups, skippedGroups, prescriptionGroupsWithErrors, exportSettings);

                // GenerateSinglePrescriptions has already used the same skip list and error
                // dictionary by this point. The task-data pass adds to them again, and it re-runs
                // the layer check, which can prompt the user a second time for the same
                // prescription.
                if (_clientDeviceUser.IsAdministrator) //AG Export has the AG nav task data file (used for debugging)
                {
                    GenerateTaskDataPrescriptions(targetPrescriptions, skippedPrescriptions, prescriptionsWithErrors, exportSettings);
                }

                // Example: if every individual prescription fails and no groups were selected, the
                // statuses are Failed and Success, which combine to PartialSuccess.
                status = GetLowestStatus(singleStatus, groupStatus);
            }
            else
            {
                //Run single and grouped
                RxExportStatus singleStatus; //Individual Prescriptions
                (singleStatus) = await GenerateSinglePrescriptions(targetPrescriptions, skippedPrescriptions, prescriptionsWithErrors, exportSettings);

                // Groups run after individual prescriptions. A prompt raised during the individual
                // pass therefore always appears before any group prompt.
                RxExportStatus groupStatus; //Groups
                (groupStatus) = await GenerateGroupPrescriptions(targetPrescriptionGroups, skippedGroups, prescriptionGroupsWithErrors, exportSettings);

                status = GetLowestStatus(singleStatus, groupStatus);
            }

            // The message is derived from the selected lists and the collections the passes
            // filled, not from the status computed above.
            string resultMessage = BuildResultMessage(targetPrescriptions, targetPrescriptionGroups, prescriptionsWithErrors, prescriptionGroupsWithErrors, skippedGroups, skippedPrescriptions);

            return (status, resultMessage);
        }

        /// <summary>
        /// Writes the task-data file for each prescription that passes the layer check. It uses the
        /// same status rules as GenerateSinglePrescriptions.
        /// </summary>
        private RxExportStatus GenerateTaskDataPrescriptions(List<Prescription_Dto> prescriptions, List<Prescription_Dto> skippedPrescriptions, Dictionary<Prescription_Dto, string> prescriptionsWithErrors, PrescriptionExportSettingsDto exportSettings)
        {
            int successfulExportCount = 0;
            foreach (var prescription in prescriptions)
            {
                try
                {
                    if (!RxHasValidLayers(prescription))
                    {
                        skippedPrescriptions.Add(prescription);
                        continue;
                    }

                    // Unlike the other passes, no database record is written for task-data output.
                    gbu.GenerateTaskDataPrescription(prescription, exportSettings); //(this writes file to disk)
                    successfulExportCount++;
                    IncrementExported();
                }
                catch (Exception ex)
                {
                    // The indexer replaces any earlier error for the same prescription instead of
                    // throwing inside this catch block.
                    prescriptionsWithErrors[prescription] = ex.Message;
                }
            }

            // A non-empty list in which nothing succeeded yields Failed, even when every item was
            // skipped rather than failed.
            if (successfulExportCount == 0 && prescriptions.Count > 0)
            {
                return RxExportStatus.Failed;
            }

            return prescriptionsWithErrors.Any() ? RxExportStatus.PartialSuccess : RxExportStatus.Success;
        }

        /// <summary>
        /// Skipped prescriptions count neither as errors nor as successes. Example: three
        /// prescriptions with one skipped and two exported give Success, while three with all
        /// skipped give Failed. An empty list gives Success.
        /// </summary>
        private async Task<RxExportStatus> GenerateSinglePrescriptions(List<Prescription_Dto> prescriptions, List<Prescription_Dto> skippedPrescriptions, Dictionary<Prescription_Dto, string> prescriptionsWithErrors, PrescriptionExportSettingsDto exportSettings)
        {
            int successfulExports = 0;
            foreach (var prescription in prescriptions)
            {
                try
                {
                    if (!RxHasValidLayers(prescription))
                    {
                        skippedPrescriptions.Add(prescription);
                        continue;
                    }

                    // The returned dictionary maps prescription IDs to output directories.
                    // TrackExportedPrescription writes the CSV into each directory and stores the
                    // path on the database record.
                    var resultPaths = await gbu.GenerateSinglePrescription(prescription, exportSettings); //sets RX export file path (this writes file to disk)

                    // This is wrapped in a one-element collection so individual and group exports
                    // share the same tracking code. Any exception thrown by the tracking call
                    // before its own inner try blocks lands in the catch below.
                    TrackExportedPrescription(exportSettings, [prescription], resultPaths, prescription.PrescriptionFileName);
                    // The count and progress event advance only after both the generator and the
                    // tracking call return.
                    successfulExports++;
                    IncrementExported();
                }
                catch (Exception ex)
                {
                    // Add throws if the dictionary already holds this prescription instance.
                    prescriptionsWithErrors.Add(prescription, ex.Message);
                }
            }

            if (successfulExports == 0 && prescriptions.Count > 0)
            {
                return RxExportStatus.Failed;
            }

            return prescriptionsWithErrors.Any() ? RxExportStatus.PartialSuccess : RxExportStatus.Success;
        }

        /// <summary>
        /// Uses the same counting and status rules as GenerateSinglePrescriptions, with validation
        /// done by GroupRxHasValidLayers.
        /// </summary>
        private async Task<RxExportStatus> GenerateGroupPrescriptions(List<PrescriptionGroup_Dto> targetPrescriptionGroups, List<PrescriptionGroup_Dto> skippedGroups, Dictionary<PrescriptionGroup_Dto, string> groupErrors, PrescriptionExportSettingsDto exportSettings)
        {
            int successfulExports = 0;
            foreach (var group in targetPrescriptionGroups)
            {
                try
                {
                    if (!GroupRxHasValidLayers(group))
                    {
                        skippedGroups.Add(group);
                        continue;
                    }

                    // The group produces one generator call and one progress step, however many
                    // prescriptions it contains.
                    var resultPaths = await gbu.GenerateGroupPrescription(group, exportSettings); //sets RX export file path (this writes file to disk)

                    TrackExportedPrescription(exportSettings, group.Prescriptions, resultPaths, group.FileName);
                    successfulExports++;
                    IncrementExported();
                }
                catch (Exception ex)
                {
                    groupErrors.Add(group, ex.Message);
                }
            }

            if (successfulExports == 0 && targetPrescriptionGroups.Count > 0)
            {
                return RxExportStatus.Failed;
            }

            return groupErrors.Any() ? RxExportStatus.PartialSuccess : RxExportStatus.Success;
        }

        /// <summary>
        /// Checks run in order, and the first one that fails returns false. First, field IDs must
        /// be unique within the group. Second, each prescription must pass RxHasValidLayers, which
        /// stops at the first prescription the user declines. Third, product names must match
        /// across prescriptions, or the user must accept the mismatch.
        /// </summary>
        private bool GroupRxHasValidLayers(PrescriptionGroup_Dto prescriptionGroup)
        {
            //Show error if Prescriptions group contains multiple prescriptions for a single field
            if (prescriptionGroup.Prescriptions.GroupBy(x => x.Field.FieldID).Any(x => x.Count() > 1))
            {
                // A plain OK dialog: this case offers no way to continue.
                ShowMessage($"Prescription group {prescriptionGroup.FileName} cannot contain multiple prescriptions for the same field.", "Export Failed");
                return false;
            }

            if (prescriptionGroup.Prescriptions.Any(prescription => !RxHasValidLayers(prescription)))
            {
                return false;
            }

            //Show validation message if prescriptions don't contain the same products
            List<string> allTargetPrescriptionProducts = prescriptionGroup.Prescriptions.SelectMany(rx => rx.PrescriptionData.Products).Select(product => product.ProductName).Distinct().ToList();
            // Keyed by field name. Example: field A has products N and P and field B has only N,
            // so the union is {N, P} and the entry for B is "B is missing products: P".
            Dictionary<string, List<string>> missingProductsByField = [];

            foreach (var prescription in prescriptionGroup.Prescriptions)
            {
                List<string> prescriptionProducts = prescription.PrescriptionData.Products.Select(product => product.ProductName).ToList();
                List<string> missingProducts = allTargetPrescriptionProducts.Except(prescriptionProducts).ToList();

                if (missingProducts.Any())
                {
                    missingProductsByField[prescription.Field.FieldName] = missingProducts;
                }
            }

            if (missingProductsByField.Any())
            {
                StringBuilder message = new StringBuilder($"Prescription group \"{prescriptionGroup.FileName}\" contains prescriptions with mismatched products:\n\n");
                foreach (var (fieldName, missingProducts) in missingProductsByField)
                {
                    message.Append($"{fieldName} is missing products: {string.Join(", ", missingProducts)}\n");
                }
                message.Append("\nAdd zero-rates to fields with missing products and proceed with export?");

                // Answering Yes only lets the method return true. The method itself changes no
                // product or rate data.
                DialogResult result = MessageBox.Show(message.ToString(), "Proceed with export?", MessageBoxButtons.YesNo, MessageBoxIcon.Information);

                if (result == DialogResult.No)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes CSV string to DB and if supported MMC exports, to Presc. export directory on disk
        /// </summary>
        /// <param name="exportSettings"></param>
        /// <param name="prescriptions"></param>
        /// <param name="outputPaths"></param>
        private void TrackExportedPrescription(PrescriptionExportSettingsDto exportSettings, IEnumerable<Prescription_Dto> prescriptions, Dictionary<Guid, string> outputPaths, string filename)
        {
            // Null or empty input returns early, so no files are written and no records are saved.
            if (prescriptions == null || !prescriptions.Any())
            {
                return;
            }
            // Filename part
            string fileNamePart = MachineControllerExportHelper.FormatFilenamePart(filename) + ".csv";

            // Create single consolidated CSV content for all fields
            string consolidatedCsv = VariableRatePrescriptionGeneratorHelpers.CreateRxCsv(
                prescriptions.Select(x => (x.Field.FieldName, x.ToCsv())).ToArray());

            // The same consolidated CSV is written under the same file name to every output
            // directory. A failed write is ignored and does not affect the status of the item.
            foreach (var kvp in outputPaths)
            {
                try
                {
                    // Each dictionary value is treated as a directory, with the formatted file
                    // name appended.
                    File.WriteAllText(Path.Combine(kvp.Value, fileNamePart), consolidatedCsv);
                }
                catch (Exception) { } //Failed to save file to disk
            }

            // DB insert for all prescriptions
            foreach (Prescription_Dto prescription in prescriptions)
            {
                // Each prescription gets its own record, even in a group, and each record stores
                // the full consolidated CSV. A failed save is silently ignored, so an item can
                // count as exported without a database record.
                try
                {
                    //Insert the prescription into the database
                    VariableRatePrescriptionExport rxExport = new VariableRatePrescriptionExport(_clientDeviceUser.dbinfo)
                    {
                        FarmID = _farm.FarmID,
                        FieldID = prescription.Field.FieldID,
                        CropPlantingID = prescription.CropPlantingID,
                        VariableRatePrescriptionID = prescription.VariableRatePrescriptionID,
                        FarmContactID = Farm_Manager.GetFarmContact(_farm, _clientDeviceUser.Contact).FarmContactID,
                        ExportTimeStampTicks = DateTime.UtcNow.Ticks,
                        PrescriptionType = exportSettings.OperationType,
                        ExportedCSV = consolidatedCsv,
                        Description = "Shapefile Export",
                        Obsolete = false,
                        PrescriptionFileName = fileNamePart,
                        DestinationFilePath = outputPaths.TryGetValue(prescription.VariableRatePrescriptionID, out var path) ? path : string.Empty
                    };
                    // The timestamp is read separately for each record, so records from one group
                    // can differ by a few ticks.
                    rxExport.Save();
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// The local flag becomes true when any considered product has TankOperation "None" or
        /// blank. A product with a blank name and all-zero rates is not considered. So is one with
        /// no rates at all, because All on an empty sequence is true. A blank-named product with
        /// any non-zero rate is still considered.
        /// </summary>
        private bool RxHasValidLayers(Prescription_Dto prescription)
        {
            bool isValid = false;
            foreach (var product in prescription.PrescriptionData.Products)
            {
                if (string.IsNullOrWhiteSpace(product.ProductName))
                {
                    if (product.ZoneRates.All(zr => zr == 0)) //Layers without a product and without rates do not require tank op set
                        continue;
                }
                if (product.TankOperation == "None" || string.IsNullOrWhiteSpace(product.TankOperation))
                {
                    isValid = true;
                }
            }
            // When no considered product lacks a tank operation, the method returns true without
            // showing a dialog.
            if (!isValid)
            {
                return true;
            }
            // Example: products "" with rates [0, 0] and "Urea" with TankOperation "None". The
            // first is passed over and the second sets the flag, so this prompt appears.
            DialogResult result = MessageBox.Show($"Prescription {prescription.Field.FieldName} contains a layer with a product or rates and no tank operation set, this layer will be skipped.\n\nProceed with export?", "Proceed with export?", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
            switch (result)
            {
                case DialogResult.Yes:
                    return true;
                case DialogResult.No:
                // Closing the dialog without choosing Yes also yields false, so the prescription
                // or group is skipped.
                default:
                    return false;
            }
        }

        private string BuildResultMessage(List<Prescription_Dto> selectedPrescriptions, List<PrescriptionGroup_Dto> selectedGroups, Dictionary<Prescription_Dto, string> prescriptionsWithErrors, Dictionary<PrescriptionGroup_Dto, string> groupErrors, List<PrescriptionGroup_Dto> skippedGroups, List<Prescription_Dto> skippedPrescriptions)
        {
            string resultMessage = string.Empty;
            // This branch is also taken when nothing was selected (0 equals 0), so an empty
            // selection reports "Prescription export failed."
            if (selectedPrescriptions.Count() == prescriptionsWithErrors.Count() && selectedGroups.Count == groupErrors.Count)
            {
                resultMessage += "Prescription export failed.";
            }
            else
            {
                int totalSelected = selectedPrescriptions.Count() + selectedGroups.Count();
                int skippedCount = skippedPrescriptions.Count() + skippedGroups.Count();
                // Skipped items and items that failed with errors are both subtracted. Example: 5
                // selected, 1 skipped and 1 error gives "Exported 3 / 5".
                int exportedCount = totalSelected - skippedCount - prescriptionsWithErrors.Count - groupErrors.Count;

                if (prescriptionsWithErrors.Any() || groupErrors.Any())
                {
                    resultMessage += "Prescription export complete with errors.\n\n";
                }
                else
                {
                    resultMessage += "Prescription export complete!\n\n";
                }

                resultMessage += $"Exported {exportedCount} / {totalSelected} prescriptions.";
            }
            // The skip and error lists are appended after the headline in every branch, so a
            // "failed" headline is still followed by the per-item reasons.
            if (skippedPrescriptions.Any())
            {
                resultMessage += "\n\nThe following prescriptions were skipped:\n\n " + string.Join("\n\n", skippedPrescriptions.Select(x => x.Field.FieldName));
            }
            if (skippedGroups.Any())
            {
                resultMessage += "\n\nThe following prescription groups were skipped:\n\n " + string.Join("\n\n", skippedGroups.Select(g => g.FileName));
            }
            if (prescriptionsWithErrors.Any())
            {
                // Each line pairs a field name with the exception message recorded for it. For
                // task data that message may have replaced one stored by the individual pass.
                resultMessage += "\n\nThe following prescriptions were not exported due to errors:\n\n " + string.Join("\n\n", prescriptionsWithErrors.Select(p => p.Key.Field.FieldName + ": " + p.Value));
            }
            if (groupErrors.Any())
            {
                resultMessage += "\n\nThe following prescription groups were not exported due to errors:\n\n " + string.Join("\n\n", groupErrors.Select(g => g.Key.FileName + ": " + g.Value));
            }

            return resultMessage;
        }

        /// <summary>
        /// Modal WinForms dialog with only an OK button, so it only informs and never lets the user
        /// choose.
        /// </summary>
        private void ShowMessage(string message, string title)
        {
            System.Windows.Forms.MessageBox.Show(message, title, MessageBoxButtons.OK);
        }

        /// <summary>
        /// The count increases before the event is raised, so the first event carries ExportedCount
        /// 1.
        /// </summary>
        private void IncrementExported()
        {
            _exportedCount++;
            ExportProgressChanged?.Invoke(this, new ExportProgressEventArgs(_exportedCount, _totalCount));
        }

        /// <summary>
        /// Combines pass results. If every status is Failed the result is Failed, and if every
        /// status is Success the result is Success. Any mix, or any PartialSuccess, gives
        /// PartialSuccess. Example: (Success, PartialSuccess) gives PartialSuccess.
        /// </summary>
        private RxExportStatus GetLowestStatus(params RxExportStatus[] statuses)
        {
            // Empty or null array results in Success. Additionally, not explicitly logically required, but intuitively an empty or null array not being Failed represents Success.
            if (statuses == null || !statuses.Any())
            {
                return RxExportStatus.Success;
            }

            if (statuses.All(s => s == RxExportStatus.Failed))
            {
                return RxExportStatus.Failed;
            }
            else if (statuses.All(s => s == RxExportStatus.Success))
            {
                return RxExportStatus.Success;
            }
            else
            {
                return RxExportStatus.PartialSuccess;
            }
        }
    }

    /// <summary>
    /// Carries a snapshot of the two counters at the moment IncrementExported raised the event. The
    /// values are set once in the constructor and cannot change afterwards.
    /// </summary>
    public class ExportProgressEventArgs : EventArgs
    {
        public int ExportedCount { get; }
        public int TotalCount { get; }

        public ExportProgressEventArgs(int exportedCount, int totalCount)
        {
            ExportedCount = exportedCount;
            TotalCount = totalCount;
        }
    }
}
