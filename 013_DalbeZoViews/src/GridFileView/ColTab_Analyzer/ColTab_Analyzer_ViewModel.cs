/*
 * Reads a COL_TAB color table file and shows it as a list of colored rows, along with the color
 * map type worked out from the table. SetColTabFile is the entry point: it records the path, sets
 * the tab header and calls LoadCOLTab, which parses the file, sets ColorMapType and rebuilds
 * ColTabColors. ColTab_SpecialColorNames labels colors that match the standard zone colors, so
 * those rows show a zone name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DalbeZo.Views.GridFileView.GDW_Analyzer;
using DalbeZo.Views.GridFileView.GRD_Analyzer;
using CropRecordsClientDB;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Models;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.Logging;
using CropRecordsPCL.ServerConnection;
using System.Windows;
using SkiaSharp;

namespace DalbeZo.Views.GridFileView.ColTab_Analyzer {
    [SRDITransient]
    public class ColTab_Analyzer_ViewModel : ViewModelBase {
        public override Type WPFViewType() {
            return typeof(ColTab_Analyzer_View);
        }

        public string ColTabFileName {
            get => _colTabFileName;
            set {
                _colTabFileName = value;
                RaisePropertyChanged("ColTabFileName");
            }
        }

        public GridColorMapTypes ColorMapType {
            get => _colorMapType;
            set {
                _colorMapType = value;
                RaisePropertyChanged("ColorMapType");
            }
        }

        /// <summary>
        /// One row per color in file order; cleared before each load and on disposal.
        /// </summary>
        public BindingList<ColTab_Analyzer_Row_ViewModel> ColTabColors { get; set; } = new();

        public ColTab_Analyzer_ViewModel(
            IClientDeviceUser clientDeviceUser,
            ILogger<ColTab_Analyzer_ViewModel> logger
        ) {
            _clientDeviceUser = clientDeviceUser;
            _logger = logger;
        }

        private string _colTabFileName = "";
        private readonly IClientDeviceUser _clientDeviceUser;
        private readonly ILogger<ColTab_Analyzer_ViewModel> _logger;
        private GridColorMapTypes _colorMapType;

        public void SetColTabFile(string colTabFilePath) {
            ColTabFileName = colTabFilePath;
            HeaderText = "COlTab File";
            LoadCOLTab(colTabFilePath);
        }

        /// <summary>
        /// The color map is worked out on a Grid, not on the table itself, so the loaded table is
        /// placed in an otherwise empty Grid and the result is read back from that Grid's legend
        /// settings.
        /// </summary>
        private void LoadCOLTab(string colTabFilePath) {
            GridColTab colTab = new GridColTab();
            GridColTab_Loader.LoadGridCOL_TAB(colTab, colTabFilePath);
            Grid colTabGrid = new Grid { GridColTab = colTab };
            GridColTabColorMap_Manager.DetermineColormapForGridFromCOL_TAB(colTabGrid);
            ColorMapType = colTabGrid.LegendSettings.ColorMap;
            ViewModelBase_Manager.ClearBindingList<ColTab_Analyzer_Row_ViewModel>(ColTabColors);
            
            // Built once per load and reused for every color in the table.
            ColTab_SpecialColorNames specialColorNames = new ColTab_SpecialColorNames();
            // Counts from 0 in file order, so the third color in the file gets index 2.
            int index = 0;
            foreach (SKColor color in colTab.Colors) {
                ColTab_Analyzer_Row_ViewModel newItem = new ColTab_Analyzer_Row_ViewModel();
                newItem.SetColor(color, index, specialColorNames.GetSpecialColorNames(color));
                index++;
                ColTabColors.Add(newItem);
            }
        }

        /// <summary>
        /// Clears the rows before the base disposal runs.
        /// </summary>
        public override void Dispose() {

            ViewModelBase_Manager.ClearBindingList<ColTab_Analyzer_Row_ViewModel>(ColTabColors);
            base.Dispose();
        }
    }

    /// <summary>
    /// Maps each standard zone color to a label, "Zone 1", "Zone 2" and so on, in the order the
    /// standard color list gives them.
    /// </summary>
    public class ColTab_SpecialColorNames {
        private Dictionary<string, string> SpecialColorNames = new Dictionary<string, string>();

        public ColTab_SpecialColorNames() {
            SKColor[] colors = CropRecordsPCL.SwatMaps.SwatMapColors.Standard10ZoneSkColors();
            int index = 1;
            foreach (SKColor color in colors) {
                // Keys use the same hex RGBA text as lookups, so a file color matches a zone only
                // when all four channels, alpha included, are equal; Dictionary.Add throws if two
                // standard colors give the same text.
                string colorText = CropRecordsPCL.GIS.SKColor_ToString.ToHexRGBAString(new SKColor(color.Red, color.Green, color.Blue, color.Alpha));
                SpecialColorNames.Add(colorText, $"Zone {index}");
                index++;
            }
        }

        /// <summary>
        /// Returns the zone label for an exact color match and an empty string for any other color.
        /// </summary>
        public string GetSpecialColorNames(SKColor rgbaColor) {
            string rgbaColorStr = CropRecordsPCL.GIS.SKColor_ToString.ToHexRGBAString(rgbaColor);
            if (SpecialColorNames.ContainsKey(rgbaColorStr)) {
                return SpecialColorNames[rgbaColorStr];
            }
            return "";
        }
    }
}
