/*
 * Handles the actions of the variable-rate prescription screen. These cover choosing, pasting and
 * removing the two map images and the legend, turning a .grd grid into a bitmap or legend and, for
 * the second map, into zone acres. They also cover switching the crop planting, starting a report,
 * moving Tab focus through the zone input columns, pasting default zone acres and computing
 * acre-weighted nutrient averages. Most actions reload the prescription before editing it and save
 * afterwards. The image actions pass a string key ("MapFileReference1", "MapFileReference2" or
 * "LegendFileReference1") down to ChooseImage, SaveImage, RemoveImage and PasteImageAction, which
 * branch on exact matches of that key.
 */
namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionWPF
{
    using CropRecordsClientDB;
    using CropRecordsClientDB.Models;
    using CropRecordsPCL;
    using CropRecordsPCL.GIS;
    using CropRecordsPCL.GIS.MultiKMZExport;
    using CropRecordsPCL.GIS.SurferGrid;
    using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
    using CropRecordsPCL.Helper;
    using CropRecordsPCL.Models;
    using CropRecordsPCL.Nutrients;
    using CropRecordsPCL.Reports;
    using CropRecordsPCL.ElnoRex;
    using CropRecordsPCL.SwatMaps;
    using DalbeZo.Views.VariableRate.VariableRatePrescription_SoilTests_WPF;
    using CropRecordsWPF;
    using CropRecordsWPF.Helper;
    using Microsoft.AspNetCore.Components;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Extensions.Logging;
    using Microsoft.WindowsAPICodePack.Dialogs;
    using Microsoft.Win32;
    using Newtonsoft.Json;
    using SkiaSharp;
    using Sentry;
    using JalmeDor.Core.Reports;
    using System;
    using System.Collections.Generic;
    using System.Data.SqlTypes;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Net.Http;
    using System.Security.Cryptography;
    using System.Text.Json;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Media.Imaging;
    using System.Runtime.InteropServices;

    public partial class VariableRatePrescriptionWPFView_ViewModel : ViewModelBase, IValidationDataProvider
    {
        /// <summary>
        /// Rebuilds the controller combo list from the stored controller names in sorted order;
        /// when there are no names, the list gets a single None entry so the combo is never empty.
        /// </summary>
        private void GetMachineControllerTypes()
        {
            MachineControllerTypes.Clear();
            var machineControllerTypes = MachineControllerType_Manager.MachineControllerTypes(_clientDeviceUser.dbinfo, false).Select<MachineControllerType, string>(x => x.MachineControllerName).Order().ToList();
            if (!machineControllerTypes.Any())
                MachineControllerTypes.Add(new UnLinkedComboBoxTextViewModel(None));
            foreach (string str in machineControllerTypes)
                MachineControllerTypes.Add(new UnLinkedComboBoxTextViewModel(str));
        }

      
        /// <summary>
        /// Toggles the popup, so the same command both opens and closes it.
        /// </summary>
        private void ShowEditLegendAndZonesPopupAction()
        {
            ShowEditLegendsAndZonesPopup = !ShowEditLegendsAndZonesPopup;
        }

        private void CloseLegendsAndZonesPopupAction()
        {
            ShowEditLegendsAndZonesPopup = false;
        }

        /// <summary>
        /// Does nothing unless VR is enabled; the crop plantings are reloaded only when the popup
        /// is being opened, not when it is being closed.
        /// </summary>
        private void ChangeCropAction()
        {
            if (this.vrEnabled)
            {
            
               this.ShowChangeCropPopup = !this.ShowChangeCropPopup;
               if (this.showChangeCropPopup )
               {
                     this.RefreshCropPlantings();
               }
            }
        }
    
      

        private void CloseChangeCropPopupAction()
        {
            this.ShowChangeCropPopup = false;
        }

        /// <summary>
        /// Clears the bound list and fills it with one view model per crop planting of the current
        /// field, in the order FieldManager returns them.
        /// </summary>
        private void RefreshCropPlantings()
        {
            ViewModelBase_Manager.ClearBindingList(CropPlantingVMs);
            foreach (var cropPlanting in FieldManager.CropPlantings(_field))
            {
                var cropPlantingVM = new VariableRatePrescriptionWPFView_CropPlanting_ViewModel();
                cropPlantingVM.SetCropPlanting(App, _clientDeviceUser, cropPlanting);
                CropPlantingVMs.Add(cropPlantingVM);
            }
        }

        /// <summary>
        /// The prescription is reloaded first so the edit and save start from the stored record.
        /// Nothing is saved when the chosen planting is already the current one. The popup closes
        /// in every case, including when the argument is not a crop planting view model.
        /// </summary>
        private async Task SelectedCropPlantingAction(ViewModelBaseWPF cropPlantingVM)
        {
            if (cropPlantingVM is VariableRatePrescriptionWPFView_CropPlanting_ViewModel vm)
            {
                prescription.Reload();
                if (prescription.CropPlantingID != vm.CropPlantingID)
                {
                    prescription.CropPlantingID = vm.CropPlantingID;
                    // A crop year of zero is left at zero; only a non-zero year is moved to the
                    // new planting's crop year.
                    if (prescription.NPKSTotalsCropYear != 0)
                    {
                        var cropPlanting = new CropPlanting(prescription.DBInfo, prescription.CropPlantingID);
                        prescription.NPKSTotalsCropYear = cropPlanting.CropYear;
                    }

                    prescription.Save();
                    // Refreshes the displayed crop and year after the save, so they come from the
                    // updated prescription.
                    GetCropAndCropYear();
                }
            }
            ShowChangeCropPopup = false;
        }

        private void ChooseImage1Action()
        {
            ChooseImage("MapFileReference1");
        }

        private void ChooseImage2Action()
        {
            ChooseImage("MapFileReference2");
        }

        private void ChooseLegend1Action()
        {
            ChooseImage("LegendFileReference1", true);
        }

        /// <summary>
        /// A cancelled dialog changes nothing. The extension check is case-insensitive, so
        /// "Field.GRD" also counts as a grid. A grid is first rendered to an image file, and that
        /// generated path is stored instead of the .grd. Any other file is stored as picked.
        /// Map2Name is set from the generated file name whatever key is passed.
        /// </summary>
        private void ChooseImage(string imageName, bool isLegend = false)
        {
            var openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = $@"Image & Grid Files|*.bmp;*.jpg;*.jpeg;*.grd|All Files(*.*)|*.*";
            openFileDialog.FileName = "";

            var dialogResult = openFileDialog.ShowDialog();
            var filename = openFileDialog.FileName;
            if (dialogResult == System.Windows.Forms.DialogResult.Cancel)
                return;
            if (Path.GetExtension(filename).ToLower() == ".grd")
            {
                string imagePath = isLegend ? GenerateLegend(filename) : GenerateMapFile(filename, imageName);
                Map2Name = Path.GetFileName(imagePath);
                SaveImage(imageName, imagePath);
                return;
            }

            SaveImage(imageName, filename);
        }

        /// <summary>
        /// Builds a new bitmap of the same size filled with white and draws the source over it at
        /// the origin, so transparent pixels end up white. The source bitmap is left unchanged, and
        /// the caller owns the returned one.
        /// </summary>
        public static SKBitmap ConvertToWhiteBackground(SKBitmap skBitmap)
        {
            SKBitmap whiteReplaced = new SKBitmap(skBitmap.Width, skBitmap.Height, SKColorType.Bgra8888, SKAlphaType.Premul);
            whiteReplaced.Erase(SKColors.White);
            
            using (SKCanvas canvas = new SKCanvas(whiteReplaced))
            {
                canvas.DrawBitmap(skBitmap, 0, 0);
            }
            return whiteReplaced;
        }

        /// <summary>
        /// Writes the legend beside the grid with a "_legend" suffix, for example C:\maps\north.grd
        /// becomes C:\maps\north_legend.jpg, overwriting any existing file there. The bitmap is
        /// flattened onto white because JPG has no transparency. Returns the new path for
        /// SaveImage.
        /// </summary>
        private string GenerateLegend(string filename)
        {
            var directoryName = Path.GetDirectoryName(filename);
            var fileName = Path.GetFileNameWithoutExtension(filename);
            var finalImagePath = Path.Combine(directoryName, $"{fileName}_legend.jpg");
            var grdFile = new GrdFile(filename, true, "COL_TAB");
            grdFile.ColorGroups = new List<SKColor>(ElnoRexMapColors.Standard10ZoneSkColorsPlusWhite());
            var skBitmap = RasterFileSetLegendCreator.GenerateLegend(grdFile, SKColors.White, GridColorMapTypes.Rainbow, "Rainbow", prescription.PrescriptionType);
            Bitmap_Helper.SaveSKBitmapAsJPG(ConvertToWhiteBackground(skBitmap), finalImagePath, 100);
            return finalImagePath;
        }

        /// <summary>
        /// The first map and the legend keys always get the SwatMap palette. Otherwise the palette
        /// follows an exact match on the prescription type string, and any other type falls back to
        /// SwatMap colours.
        /// </summary>
        private void SetGridColorMap(GrdFile grdFile, string imageName)
        {
            if (imageName == "MapFileReference1" || imageName == "LegendFileReference1")
            {
                grdFile.ColorGroups = SwatMapColors.Standard10ZoneSkColorsPlusWhite();
                return;
            }

            if (prescription.PrescriptionType == "VR Fungicide - SWAT CAM")
                grdFile.ColorGroups = ElnoRexMapColors.Standard10ZoneSkColorsPlusWhite();
            else if (prescription.PrescriptionType == "VR Fungicide - Imagery")
                grdFile.ColorGroups = CropRecordsPCL.TalreVans.TalreVanImageryColors.Standard10ZoneSkColorsPlusWhite();
            else
                grdFile.ColorGroups = SwatMapColors.Standard10ZoneSkColorsPlusWhite();

        }

        /// <summary>
        /// Renders the grid to a bitmap. Only for the second map does it also load the grid,
        /// compute acres per zone and write them into the prescription.
        /// </summary>
        private string GenerateMapFile(string filename, string imageName)
        {
            var imagePath = GenerateBmp(filename);

            var grid = GridLoader.LoadGridFromFile(filename);
            if (imageName == "MapFileReference2")
            {
                var acresStats = GridZoneAcresCalculation.CalculateZoneAcresStatsFromGrid(grid, false);
                UpdateAcres(acresStats);
            }

            return imagePath;
        }

        /// <summary>
        /// Derives sibling paths from the grid path: north.grd gives north.bmp and north.bpw, and
        /// north.gdw is copied to north.bpw, replacing any existing copy. File.Copy throws if the
        /// .gdw file is missing, which ends the whole choose action. The bitmap is written next to
        /// the grid and its path is returned.
        /// </summary>
        private string GenerateBmp(string gridFilePath)
        {
            string imagePath = Path.ChangeExtension(gridFilePath, ".bmp");
            string gdwPath = Path.ChangeExtension(gridFilePath, ".bpw");
            File.Copy(Path.ChangeExtension(gridFilePath, ".gdw"), gdwPath, true);

            var grid = GridLoader.LoadGridFromFile(gridFilePath);
            GridToBitmapHelper.CreateIndexedBitmapFromGrid(grid, imagePath);

            return imagePath;
        }

        /// <summary>
        /// Copies grid-derived zone acres into the prescription's stored data, but only when the
        /// grid yields exactly ten zones. Any other count is ignored without a message. Any
        /// exception on the way is caught and reported in a message box instead of being thrown on.
        /// </summary>
        private void UpdateAcres(SwatMapGridAcresStats acresStats)
        {
            try
            {
                var zoneAcres = acresStats.AcresByZone;
                if (zoneAcres.Count == 10)
                {
                    // A prescription that is not yet in the database is not reloaded; its
                    // in-memory values are used.
                    if (prescription.ExistsInDatabase)
                        prescription.Reload();
                    var vrpData = (VariableRatePrescription_Data_V1)prescription.ToData();
                    var wasChanged = false;
                    int i = 0;
                    // The counter pairs each enumerated zone with the same position in ZoneAcres,
                    // so the grid's zone order must match the stored zone order.
                    foreach (var zoneStats in zoneAcres)
                    {
                        // Acres are rounded to one decimal before the comparison, using
                        // Math.Round's default to-even rule, for example 12.25 becomes 12.2. A
                        // grid that differs only past the first decimal therefore causes no save.
                        var acres = Math.Round(zoneStats.Acres, 1);
                        if (vrpData.ZoneAcres[i] != acres)
                        {
                            vrpData.ZoneAcres[i] = acres;
                            wasChanged = true;
                        }

                        i++;
                    }

                    // Saves and refreshes only when at least one zone changed. The data is saved
                    // before LoadZones and the averages refresh, so those refreshes work from the
                    // saved values.
                    if (wasChanged)
                    {
                        VariableRatePrescription_Manager.SetPrescriptionData(prescription, vrpData);
                        prescription.Save();
                        LoadZones();
                        RefreshAverages(false);
                        RefreshNPKSAverages(vrpData);
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Error", "Could Not Update Zones From Grid");
            }
        }

        /// <summary>
        /// Stores the file under the reference named by the key and updates the bound image path,
        /// but only when the reference resolves to a database record. A missing file only shows a
        /// message. An unknown key does nothing beyond the reload.
        /// </summary>
        private void SaveImage(string imageName, string imageFilePath)
        {
            if (File.Exists(imageFilePath))
            {
                prescription.Reload();
                if (imageName == "MapFileReference1")
                {
                    VariableRatePrescription_Manager.SetImage(prescription, imageFilePath);
                    FileReference fileRef = prescription.MapFileReference1;
                    if (fileRef.ExistsInDatabase)
                        VRMapImagePath = FileReference_Manager.GetLocalFilePath(fileRef);
                }
                else if (imageName == "MapFileReference2")
                {
                    VariableRatePrescription_Manager.SetImage2(prescription, imageFilePath);
                    var fileRef = prescription.MapFileReference2;
                    if (fileRef.ExistsInDatabase)
                    {
                        SelectedMapFileFeference = fileRef;
                        VRMapImagePath2 = FileReference_Manager.GetLocalFilePath(SelectedMapFileFeference);
                    }

                    // The map checksum is cleared whenever the second map is replaced and is saved
                    // with it. CheckIfDefaultMapIsValid then runs against the saved state.
                    prescription.SetMapSHA1Checksum(null);
                    prescription.Save();
                    CheckIfDefaultMapIsValid();
                }
                else if (imageName == "LegendFileReference1")
                {
                    VariableRatePrescription_Manager.SetLegend1(prescription, imageFilePath);
                    FileReference fileRef = prescription.LegendFileReference1;
                    if (fileRef.ExistsInDatabase)
                        LegendImagePath1 = FileReference_Manager.GetLocalFilePath(fileRef);
                }
            }
            else
                MessageBox.Show("Could Not Find File: " + imageFilePath);
        }

        private void RemoveImage1Action()
        {
            RemoveImage("MapFileReference1");
        }

        private void RemoveImage2Action()
        {
            RemoveImage("MapFileReference2");
        }

        private void RemoveLegend1Action()
        {
            RemoveImage("LegendFileReference1");
        }

        /// <summary>
        /// Asks for confirmation first. Clearing an ID that is already empty skips the save. The
        /// bound path is then rebuilt from whatever the reference resolves to after the reload, and
        /// becomes an empty string when no record exists.
        /// </summary>
        private void RemoveImage(string imageName)
        {
            if (MessageBox.Show("Are you sure you want to delete this map image?", "Confirm Delete!", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                prescription.Reload();
                if (imageName == "MapFileReference1")
                {
                    if (prescription.MapFileReferenceID != System.Guid.Empty)
                    {
                        prescription.MapFileReferenceID = System.Guid.Empty;
                        prescription.Save();
                    }

                    var fileRef = prescription.MapFileReference1;
                    VRMapImagePath = fileRef.ExistsInDatabase
                        ? FileReference_Manager.GetLocalFilePath(fileRef)
                        : "";
                }
                else if (imageName == "MapFileReference2")
                {
                    // For the second map the checksum is cleared together with the ID, and the
                    // default-map check is re-run even when nothing was removed.
                    if (prescription.MapFileReferenceID2 != System.Guid.Empty)
                    {
                        prescription.MapFileReferenceID2 = System.Guid.Empty;
                        prescription.SetMapSHA1Checksum(null);
                        prescription.Save();
                    }

                    var fileRef = prescription.MapFileReference2;
                    SelectedMapFileFeference = fileRef.ExistsInDatabase ? fileRef : null;
                    VRMapImagePath2 = SelectedMapFileFeference == null 
                        ? "" 
                        : FileReference_Manager.GetLocalFilePath(SelectedMapFileFeference);
                    CheckIfDefaultMapIsValid();
                }
                else if (imageName == "LegendFileReference1")
                {
                    if (prescription.LegendFileReferenceID1 != System.Guid.Empty)
                    {
                        prescription.LegendFileReferenceID1 = System.Guid.Empty;
                        prescription.Save();
                    }

                    var fileRef = prescription.LegendFileReference1;
                    LegendImagePath1 = fileRef.ExistsInDatabase
                        ? FileReference_Manager.GetLocalFilePath(fileRef)
                        : "";
                }
            }
        }

        private void PasteImage1Action()
        {
            PasteImageAction("MapFileReference1");
        }
        private void PasteImage2Action()
        {
            PasteImageAction("MapFileReference2");
        }
        private void PasteLegend1Action()
        {
            PasteImageAction("LegendFileReference1");
        }

        /// <summary>
        /// Writes the clipboard image to a uniquely named PNG in the daily temp folder, creating
        /// that folder if needed. It then stores the PNG through SaveImage under the given key.
        /// When the clipboard holds no image, nothing happens and no message is shown. Exceptions
        /// are only written to the trace log, so the user gets no feedback when they occur.
        /// </summary>
        private void PasteImageAction(string imageName)
        {
            try
            {
                var tempDirectory = dbinfo.TempDirectoryDaily;
                if (!Directory.Exists(tempDirectory))
                {
                    Directory.CreateDirectory(tempDirectory);
                }
                // A new GUID for each paste keeps pastes made on the same day from overwriting
                // each other.
                string filename = Guid.NewGuid().ToString() + ".png";
                string tempFilePath = Path.Combine(tempDirectory, filename);

                if (System.Windows.Clipboard.ContainsImage())
                {
                    var image = System.Windows.Clipboard.GetImage();
                    // The using block closes the file before SaveImage checks and reads it.
                    using (var fileStream = new FileStream(tempFilePath, FileMode.Create))
                    {
                        var encoder = new PngBitmapEncoder();
                        encoder.Frames.Add(BitmapFrame.Create(image));
                        encoder.Save(fileStream);
                    }
                    SaveImage(imageName, tempFilePath.ToString());
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
                _logger?.LogTrace($"ERR3230594 {ex}");
            }
        }
        /// <summary>
        /// Stops when the export validation reports a problem. Otherwise it creates a report for
        /// the prescription's farm, using the farm contact linked to the current user's contact,
        /// and links this prescription to it through a join record. It then adds the report to the
        /// bound list and prints and opens it as a PDF.
        /// </summary>
        private void AddToNewReportAction()
        {
            if (ShowExportValidationDialogs())
            {
                return;
            }

            VariableRateMapReport newReport = new(prescription.DBInfo);
            Farm_Desktop farm = prescription.CropPlanting.Farm;

            newReport.FarmID = prescription.CropPlanting.FarmID;
            var farmContact = Farm_Manager.GetFarmContact(farm, _clientDeviceUser.Contact);
            newReport.FarmContactID = farmContact.FarmContactID;
            newReport.Save(System.Guid.Empty);
            // The link record is built after newReport.Save, and it reads the report ID at that
            // point.
            new VariableRateMapReportPrescription(prescription.DBInfo) { VariableRateMapReportID = newReport.VariableRateMapReportID, VariableRatePrescriptionID = prescription.VariableRatePrescriptionID }.Save(System.Guid.Empty);

            var reportVM = _serviceProvider.GetRequiredService<VariableRatePrescriptionWPFView_Report_ViewModel>();
            reportVM.SetReport(App, _clientDeviceUser, newReport);
            this.Reports.Add(reportVM);

            // The XML is loaded through the VariableRateMapsReport.xsl stylesheet before it is
            // printed.
            var xmlFile = new VariableRateMapReportXML("VariableRateMapsReport.xsl");
            _variableRateMapReportXmlLoader.LoadReport(xmlFile, newReport, _clientDeviceUser.Contact, null);
            _reportsLauncher.PrintAndLaunchPDF(xmlFile);
        }

        #region Focus Tabs
        /// <summary>
        /// Tab moves down one column of zone inputs, and from the last zone it wraps to the top of
        /// the next column. The columns run acres, yield goal, layers 1 to 5, then the protein
        /// goal. With ten zones, Tab from zone index 9 in acres focuses zone 0's yield goal. A view
        /// model that is not in Zones gives IndexOf -1, so focus goes to zone 0 in the same column.
        /// None of these handlers awaits anything, so each completes synchronously.
        /// </summary>
        private async Task AcresTabAction(ViewModelBaseWPF viewModelBase)
        {
            if (viewModelBase is VariableRatePrescriptionWPFView_Zone_ViewModel vm)
            {
                int index = Zones.IndexOf(vm);
                if (index < Zones.Count - 1)
                {
                    Zones[index + 1].AcresIsFocused = true;
                }
                else
                {
                    Zones[0].YieldGoalIsFocused = true;
                }
            }
        }

        /// <summary>
        /// From the last zone's yield goal, focus wraps to the first zone's layer 1.
        /// </summary>
        private async Task YieldGoalTabAction(ViewModelBaseWPF viewModelBase)
        {
            if (viewModelBase is VariableRatePrescriptionWPFView_Zone_ViewModel vm)
            {
                int index = Zones.IndexOf(vm);
                if (index < Zones.Count - 1)
                {
                    Zones[index + 1].YieldGoalIsFocused = true;
                }
                else
                {
                    Zones[0].Layer1IsFocused = true;
                }
            }
        }
        /// <summary>
        /// From the last zone's layer 1, focus wraps to the first zone's layer 2.
        /// </summary>
        private async Task Layer1TabAction(ViewModelBaseWPF viewModelBase)
        {
            if (viewModelBase is VariableRatePrescriptionWPFView_Zone_ViewModel vm)
            {
                int index = Zones.IndexOf(vm);
                if (index < Zones.Count - 1)
                {
                    Zones[index + 1].Layer1IsFocused = true;
                }
                else
                {
                    Zones[0].Layer2IsFocused = true;
                }
            }
        }
        /// <summary>
        /// From the last zone's layer 2, focus wraps to the first zone's layer 3.
        /// </summary>
        private async Task Layer2TabAction(ViewModelBaseWPF viewModelBase)
        {
            if (viewModelBase is VariableRatePrescriptionWPFView_Zone_ViewModel vm)
            {
                int index = Zones.IndexOf(vm);
                if (index < Zones.Count - 1)
                {
                    Zones[index + 1].Layer2IsFocused = true;
                }
                else
                {
                    Zones[0].Layer3IsFocused = true;
                }
            }
        }
        /// <summary>
        /// From the last zone's layer 3, focus wraps to the first zone's layer 4.
        /// </summary>
        private async Task Layer3TabAction(ViewModelBaseWPF viewModelBase)
        {
            if (viewModelBase is VariableRatePrescriptionWPFView_Zone_ViewModel vm)
            {
                int index = Zones.IndexOf(vm);
                if (index < Zones.Count - 1)
                {
                    Zones[index + 1].Layer3IsFocused = true;
                }
                else
                {
                    Zones[0].Layer4IsFocused = true;
                }
            }
        }
        /// <summary>
        /// From the last zone's layer 4, focus wraps to the first zone's layer 5.
        /// </summary>
        private async Task Layer4TabAction(ViewModelBaseWPF viewModelBase)
        {
            if (viewModelBase is VariableRatePrescriptionWPFView_Zone_ViewModel vm)
            {
                int index = Zones.IndexOf(vm);
                if (index < Zones.Count - 1)
                {
                    Zones[index + 1].Layer4IsFocused = true;
                }
                else
                {
                    Zones[0].Layer5IsFocused = true;
                }
            }
        }
        /// <summary>
        /// From the last zone's layer 5, focus leaves the zone rows for the protein goal.
        /// </summary>
        private async Task Layer5TabAction(ViewModelBaseWPF viewModelBase)
        {
            if (viewModelBase is VariableRatePrescriptionWPFView_Zone_ViewModel vm)
            {
                int index = Zones.IndexOf(vm);
                if (index < Zones.Count - 1)
                {
                    Zones[index + 1].Layer5IsFocused = true;
                }
                else
                {
                    ProteinGoalIsFocused = true;
                }
            }
        }

        private void ShowVRMapPopupAction()
        {
        }

        /// <summary>
        /// Refuses with a message while the VR defaults are flagged invalid. When the field's
        /// default data is not V1 data, including when it is null, it returns silently without
        /// pasting.
        /// </summary>
        private void PasteAreaFromVrDefaultsAction()
        {
            if (DefaultAcresAndMapError) 
            {
                MessageBox.Show("VR Defaults are not valid", "Cannot Update");
                return;
            }

            if (!(CropRecordsPCL.Models.Field.FieldVRDefault.IFieldVRDefault_Manager.GetPrescriptionData(FieldManager.FieldVRDefault(_field)) is VariableRatePrescription_Data_V1
                    prescriptionData))
                return;
            PasteZoneAcresFromDefaults(prescriptionData);
        }

        /// <summary>
        /// Zone numbers 1 to 10 map to ZoneAcres indexes 0 to 9, so zone 3 gets ZoneAcres[2].
        /// Numbers with no zone view model are skipped. Acres are assigned as text through the
        /// zone's Acres property, formatted by the current culture's double ToString.
        /// </summary>
        private void PasteZoneAcresFromDefaults(VariableRatePrescription_Data_V1 data)
        {
           for (var zoneNum = 1; zoneNum <= 10; zoneNum++)
           {
               var zone = Zones.FirstOrDefault(z => z.ZoneNum == zoneNum);
               if (zone != null)
                   zone.Acres = data.ZoneAcres[zoneNum-1].ToString();
           }
        }
        #endregion
        #region NPKS
        /// <summary>
        /// Returns the acre-weighted average nutrients per product slot, plus the average across
        /// all products. For each zone, each product's nutrient set at that zone's rate (zone
        /// number index+1) is multiplied by the zone's acres and summed. Every sum is then
        /// normalized by the total acres. For example, with zones of 10 and 30 acres at 100 and 200
        /// lb N, the result is (1000+6000)/40 = 175 lb N per acre.
        /// </summary>
        private ValueTuple<NPKS_lbsPerAcre[], NPKS_lbsPerAcre> CalculateZoneWeightedNPKSAverages(VariableRatePrescription_Data_V1 prescriptionData, bool isFertilizerUnitsMetric)
        {
            // Although named per zone, these five accumulators are indexed by product, one per
            // product slot.
            var zoneWeightedTotals = Enumerable.Range(0, 5).Select(_ => new NutrientQuantitySet(new UnknownWeightUnit())).ToArray();
            var weightedTotals = new NutrientQuantitySet(new UnknownWeightUnit());
            double totalAcres = 0.0;
            for (int index = 0; index < prescriptionData.NumberOfZones; ++index)
            {
                double zoneAcres = prescriptionData.ZoneAcres[index];
                totalAcres += zoneAcres;
                var zoneTotals = new NutrientQuantitySet(new UnknownWeightUnit());
                for (int productIndex = 0; productIndex < prescriptionData.Products.Length; ++productIndex)
                {
                    var productQuantities = this._vrmrProductCalculator.GetNutrientQuantitySet_AtRate(prescriptionData.Products[productIndex], index + 1, isFertilizerUnitsMetric, _fertilizerLazyLoader, _blendLazyLoader);
                    // MultiplyBy is applied to a separate set that only has the product's
                    // quantities added to it, and that same weighted set then goes into both
                    // totals.
                    var weightedQuantities = new NutrientQuantitySet(new UnknownWeightUnit());
                    weightedQuantities.AddNutrientQuantitySet(productQuantities);
                    weightedQuantities.MultiplyBy(zoneAcres);
                    zoneWeightedTotals[productIndex].AddNutrientQuantitySet(weightedQuantities);
                    zoneTotals.AddNutrientQuantitySet(weightedQuantities);
                }
                weightedTotals.AddNutrientQuantitySet(zoneTotals);
            }
            NutrientQuantitySetExtensions.NormalizeAll(zoneWeightedTotals, totalAcres);
            var averages = new NPKS_lbsPerAcre(NutrientQuantitySetExtensions.Normalize(weightedTotals, totalAcres));
            return new ValueTuple<NPKS_lbsPerAcre[], NPKS_lbsPerAcre>(zoneWeightedTotals.Select(set => new NPKS_lbsPerAcre(set)).ToArray(), averages);
        }
        /// <summary>
        /// When no data is passed, it is taken from the current prescription; data in any format
        /// other than V1 ends the recalculation. Every zone is recalculated first, and then the
        /// averages are refreshed from the same data and prescription list.
        /// </summary>
        private void RecalculateNPKS(VariableRatePrescription_Data_V1 prescriptionData = null, List<VariableRatePrescription> prescriptions = null)
        {
            if (prescriptionData == null)
            {
                IVariableRatePrescription_Data data = (this.prescription).ToData();
                if (data is VariableRatePrescription_Data_V1)
                {
                    prescriptionData = (VariableRatePrescription_Data_V1)data;
                }
                else
                {
                    return;
                }
            }

            this.Zones.ForEach(t=>t.RecalculateNPKS(prescriptionData, prescriptions));

            RefreshNPKSAverages(prescriptionData, prescriptions);
        }

        #endregion

        /// <summary>
        /// Disposes the base first, then empties each bound list and disposes the soil tests view
        /// model.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            ViewModelBase_Manager.ClearBindingList(Zones);
            ViewModelBase_Manager.ClearBindingList(VariableRateYieldDefaults);
            ViewModelBase_Manager.ClearBindingList(Legends);
            ViewModelBase_Manager.ClearBindingList(this.Reports);
            ViewModelBase_Manager.ClearBindingList(VRCalcs);
            ViewModelBase_Manager.ClearBindingList(CropPlantingVMs);
            SoilTestsViewModel.Dispose();
            ViewModelBase_Manager.ClearBindingList(PrescriptionTypes);
            ViewModelBase_Manager.ClearBindingList(MachineControllerTypes);
        }
    }
}
