/*
 * Turns a ten-zone grid map into a map of values. The user gives one number per zone, and a run
 * loads the zone grid, puts each zone's number in its cells, can smooth the result and clamp it to
 * a custom range, colours it, and saves it as a grid and, if asked, as a KMZ. Load must come
 * first: it stores the shared workflow state, builds the file components, fills the unit catalogue
 * and drop-down lists, and wires the commands. The chosen unit label sets the units text of every
 * zone row and both output file names. RunCommand runs ProcessRunCommand on a worker thread and
 * sends its dialogs back to the UI thread. Cancelling works through a flag that the run clears and
 * CancelRun polls.
 */
using CropRecordsPCL;
using CropRecordsPCL.ElnoRex;
using CropRecordsPCL.SwatMaps.WorkFlow;
using CropRecordsPCL.ZoneModel;
using CropRecordsSwatMapsVectorized;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    /// <summary>
    /// Members used below but not declared in this class, such as RunOnUIThread, TrackForDisposal,
    /// RaisePropertyChanged and the overridden ClearGrids, come from SWATMapsWorkFlowBase.
    /// </summary>
    [SRDITransient]
    public class SWATMapsWorkFlowZone2Val_ViewModel : SWATMapsWorkFlowBase
    {

        /// <summary>
        /// Index 0 holds the "Choose Colour Grid" placeholder, and the run refuses to start while
        /// it is selected. The other items are matched against the colour map names in
        /// ProcessRunCommand, ignoring case.
        /// </summary>
        public BindingList<string> ColorGrids { get; set; } = new BindingList<string>();
        /// <summary>
        /// The run compares the selection with these exact texts ("None", "Smooth 3x3 grid" and so
        /// on). Renaming an item here means changing the string tests in ProcessRunCommand as well,
        /// or the run falls into its invalid-smoothing branch.
        /// </summary>
        public BindingList<string> AvailableSmoothingGridTypes { get; set; } = new BindingList<string>();
        /// <summary>
        /// Index 0 is the "Choose Units" placeholder and the rest are sorted labels built from
        /// _allUnitDetails. The label text itself is the key later used to look up units in the
        /// catalogue.
        /// </summary>
        public BindingList<string> Zone2ValUnits { get; set; } = new BindingList<string>();
        public BindingList<string> Zone2ValDepths { get; set; } = new BindingList<string>();
        /// <summary>
        /// Built once in the constructor from the public properties of ZonesAndValuesRow, so adding
        /// a property to that row type adds a column.
        /// </summary>
        public DalbeZo.WPF.ListColumnConfiguration Zone2ValListColumnConfiguration { get; set; }

        /// <summary>
        /// Holds one row per zone, with ZoneValue nullable. Row i (zero-based) is zone i+1, and the
        /// run reads exactly the first ten rows by index.
        /// </summary>
        BindingList<ZonesAndValuesRow> _zonesAndValues = null;
        /// <summary>
        /// The catalogue of selectable measurements. Each entry pairs a Units object with a display
        /// precision and a colour type, and it is rebuilt by CreateZonesAndValues.
        /// </summary>
        private BindingList<ZoneUnitPrecisionColorType> _allUnitDetails;
        /// <summary>
        /// Set in LoadOnUIThread. It supplies the field folder path, the status line, the maps
        /// generator and the performance-record store. Dispose reads it too.
        /// </summary>
        private SWATMapsWorkFlowState _state;
        /// <summary>
        /// Set by CancelRun to ask a running ProcessRunCommand to stop. The run clears it to signal
        /// that it has stopped, and CancelRun waits for that.
        /// </summary>
        private bool _isCancelling_RunCommand = false;
        private bool _isCancelling_AutoInterpolateCommand = false;
        /// <summary>
        /// The grid being built by a run. Each conversion, smoothing and range step replaces it
        /// with the grid that step returns, and the last one is shown and saved.
        /// </summary>
        private CropRecordsPCL.GIS.SurferGrid.Grid _workingGrid = null;
        private IQualeVexStatusUpdater _statusUpdater;
        private Microsoft.Extensions.Logging.ILogger<SWATMapsWorkFlowZone2Val_ViewModel> _logger;

        /// <summary>
        /// The result component: a run puts its finished grid into this component's Grid.SurferGrid
        /// for display.
        /// </summary>
        public SWATMapsWorkFlowDescriptionViewButton Zone2ValTransmogrified { get; set; }
        /// <summary>
        /// The input zone-map file selection. Its Path is relative to the field folder and is
        /// joined to GKFieldFolderPath with a backslash when loaded.
        /// </summary>
        public SWATMapsWorkFlowFileSelection ZoneMap { get; set; }
        /// <summary>
        /// Controls grid saving. Its Path is kept in step with SaveGridFilename, and it is checked
        /// by default when created in LoadOnUIThread.
        /// </summary>
        public SWATMapsWorkFlowCheckBoxViewButtonPath Zone2ValGridSave { get; set; }
        /// <summary>
        /// Controls KMZ export. It is unchecked by default, and a run refuses to make a KMZ unless
        /// the grid save is also checked.
        /// </summary>
        public SWATMapsWorkFlowCheckBoxViewButtonPath Zone2ValKMZSave { get; set; }

        private string _selectedZoneMap = null;
        private string _selectedColorGrid = null;
        /// <summary>
        /// Reused across runs. ClearObject resets it at the start of each run, its fields record
        /// the run's settings and timing, and it is serialized to JSON for the performance record.
        /// </summary>
        SwatMapsGeneratorZone2ValRunOperation _statisticsObjectOfZone2ValForm = new SwatMapsGeneratorZone2ValRunOperation();
        /// <summary>
        /// Only the list columns are built here. Every other component, list entry and command is
        /// created in Load, so those members stay null until Load has run.
        /// </summary>
        public SWATMapsWorkFlowZone2Val_ViewModel(Microsoft.Extensions.Logging.ILogger<SWATMapsWorkFlowZone2Val_ViewModel> logger)
        {
            _logger = logger;

            // Reflection over ZonesAndValuesRow's public properties produces one column each, and
            // the list is sorted before it is wrapped in the configuration.
            var c = DalbeZo.WPF.ListColumn.LoadListColumns(typeof(ZonesAndValuesRow).GetProperties());
            c.Sort();
            Zone2ValListColumnConfiguration = new DalbeZo.WPF.ListColumnConfiguration()
            {
                ListColumns = c
            };

        }

        /// <summary>
        /// Keeps the status updater and hands the rest of the setup to the UI thread, because it
        /// creates bound components and collections.
        /// </summary>
        public void Load(SWATMapsWorkFlowState state, IQualeVexStatusUpdater statusUpdater)
        {
            _statusUpdater = statusUpdater;
            RunOnUIThread(() => LoadOnUIThread(state));
        }
        /// <summary>
        /// The order of steps matters. The save components take the result component's Grid, so
        /// they come after it. Setting SelectedZoneMap writes into the zone rows and both save
        /// components' paths, so that assignment comes after the rows, the catalogue and the
        /// components exist.
        /// </summary>
        private void LoadOnUIThread(SWATMapsWorkFlowState state)
        {
            this._state = state;

            // The second argument restricts the selection to "grd" files.
            ZoneMap = new SWATMapsWorkFlowFileSelection("ZoneMap", "grd", "", state);
            TrackForDisposal(ZoneMap);

            Zone2ValTransmogrified = new SWATMapsWorkFlowDescriptionViewButton("Zone2ValTransmogrified", state);
            TrackForDisposal(Zone2ValTransmogrified);

            // Created checked (true), with the save path filled in later when SelectedZoneMap is
            // set.
            Zone2ValGridSave = new SWATMapsWorkFlowCheckBoxViewButtonPath("Zone2ValGridSave", true, "", state);
            // Handed the result component's Grid, which is why this component is built after
            // Zone2ValTransmogrified.
            Zone2ValGridSave.Grid = this.Zone2ValTransmogrified.Grid;
            TrackForDisposal(Zone2ValGridSave);

            // Created unchecked (false), so KMZ export is off until the user turns it on.
            Zone2ValKMZSave = new SWATMapsWorkFlowCheckBoxViewButtonPath("Zone2ValKMZSave", false, "", state);
            Zone2ValKMZSave.Grid = this.Zone2ValTransmogrified.Grid;
            TrackForDisposal(Zone2ValKMZSave);

            // No run is in progress yet, so RunCommand can execute and Cancel does not wait.
            IsCancelable_RunCommand = false;

            // The setter sees an empty list here. MinimumValueOfAllRanges then returns
            // double.MaxValue and MaximumValueOfAllRanges returns double.MinValue, so neither
            // bound moves: LowerRange 1 is not above MaxValue, and UpperRange 10 is not below
            // MinValue.
            ZonesAndValues = new BindingList<ZonesAndValuesRow>();
            // Creates ten rows numbered 1 to 10, one per zone. ProcessRunCommand reads rows 0 to
            // 9, so this count and that loop must agree.
            for (int i = 1; i <= 10; i++)
            {
                ZonesAndValues.Add(new ZonesAndValuesRow(i));
            }
            // Must run before the label loop below, which reads _allUnitDetails, and before
            // SelectedZoneMap is set.
            CreateZonesAndValues();
            string[] AllUnitDetails1 = new string[_allUnitDetails.Count];
            for (int i = 0; i < _allUnitDetails.Count; i++)
            {
                // Builds labels such as "Organic Matter" + " (" + "%" + ")" = "Organic Matter
                // (%)". For each catalogue entry this equals the entry's unit.fullName, which is
                // what DetermineUnitsFromSelectedZoneMap matches against.
                AllUnitDetails1[i] = _allUnitDetails[i].fullName + " (" + _allUnitDetails[i].unit.shortRepresentation + ")";
            }
            // Sorting only changes the display order. Lookups go by label text, so the catalogue
            // order does not need to match.
            Array.Sort(AllUnitDetails1);
            // The placeholder is added after the sort so it stays at index 0, which the run and
            // the field-change handler rely on.
            Zone2ValUnits.Add("Choose Units");
            for (int i = 0; i < _allUnitDetails.Count; i++)
            {
                Zone2ValUnits.Add(AllUnitDetails1[i]);
            }

            // Runs the SelectedZoneMap setter, which fills the rows' units and the two save paths
            // derived from the placeholder.
            SelectedZoneMap = Zone2ValUnits[0];
            UTMZone = 13;

            // Each command's CanExecute is false while its own IsCancelable flag is set, so a
            // second run cannot start on top of one in progress.
            RunCommand = new CropRecordsWPF.AsyncCommand(
                ExecuteRunCommandAsync,
                CanExecuteRunCommand
            );
            AutoInterpolateCommand = new CropRecordsWPF.AsyncCommand(
                ExecuteAutoInterpolateCommandAsync,
                CanExecuteAutoInterpolateCommand
            );

            // Hands these collections to the base class's disposal tracking, alongside the
            // components tracked above.
            TrackForDisposal(ZonesAndValues);
            TrackForDisposal(Zone2ValUnits);
            TrackForDisposal(Zone2ValDepths);

            // Subscribes to field changes so the unit choice resets. Dispose unsubscribes using
            // the same _state.
            state.FieldSelectorViewModel.SelectedFieldChanged += FieldSelection_SelectedFieldChanged;
        }
        /// <summary>
        /// Builds the unit catalogue one entry at a time: a Units object (short name, full name
        /// with its unit in parentheses, and the shown unit), wrapped in a
        /// ZoneUnitPrecisionColorType with its own short and full names, a decimal precision of 0
        /// to 3, and the Rainbow colour type. Then it fills the colour and smoothing lists.
        /// _allUnitDetails is replaced on each call, but ColorGrids and AvailableSmoothingGridTypes
        /// are appended to.
        /// </summary>
        private void CreateZonesAndValues()
        {
            _allUnitDetails = new BindingList<ZoneUnitPrecisionColorType>();
            // Any new entry must keep unit.fullName equal to the entry's fullName + " (" +
            // shortRepresentation + ")". Otherwise its drop-down label matches no unit, and
            // DetermineUnitsFromSelectedZoneMap throws for it.
            CropRecordsPCL.ZoneModel.Units unitsAWHCMM = new CropRecordsPCL.ZoneModel.Units();
            unitsAWHCMM.shortName = "mm/30cm";
            unitsAWHCMM.fullName = "Available Water Holding Capacity (mm/30cm)";
            unitsAWHCMM.shortRepresentation = "mm/30cm";
            ZoneUnitPrecisionColorType awhcmmZ2V = new ZoneUnitPrecisionColorType();
            awhcmmZ2V.shortName = "AWHCMM";
            awhcmmZ2V.fullName = "Available Water Holding Capacity";
            awhcmmZ2V.unit = unitsAWHCMM;
            awhcmmZ2V.decimalPrecision = 1;
            awhcmmZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(awhcmmZ2V);

            CropRecordsPCL.ZoneModel.Units unitsAWHCIN = new CropRecordsPCL.ZoneModel.Units();
            unitsAWHCIN.shortName = "in/ft";
            unitsAWHCIN.fullName = "Available Water Holding Capacity (in/ft)";
            unitsAWHCIN.shortRepresentation = "in/ft";
            ZoneUnitPrecisionColorType awhcinZ2V = new ZoneUnitPrecisionColorType();
            awhcinZ2V.shortName = "AWHCIN";
            awhcinZ2V.fullName = "Available Water Holding Capacity";
            awhcinZ2V.unit = unitsAWHCIN;
            awhcinZ2V.decimalPrecision = 1;
            awhcinZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(awhcinZ2V);

            // This entry and the saturation entry below share the unit short name "%Vol". Their
            // labels still differ because their full names differ.
            CropRecordsPCL.ZoneModel.Units unitsWP = new CropRecordsPCL.ZoneModel.Units();
            unitsWP.shortName = "%Vol";
            unitsWP.fullName = "Wilting Point by Volume (%Vol)";
            unitsWP.shortRepresentation = "%Vol";
            ZoneUnitPrecisionColorType wpZ2V = new ZoneUnitPrecisionColorType();
            wpZ2V.shortName = "Wilting Point";
            wpZ2V.fullName = "Wilting Point by Volume";
            wpZ2V.unit = unitsWP;
            wpZ2V.decimalPrecision = 1;
            wpZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(wpZ2V);

            CropRecordsPCL.ZoneModel.Units unitsTC = new CropRecordsPCL.ZoneModel.Units();
            unitsTC.shortName = "nounits";
            unitsTC.fullName = "Texture Class (nounits)";
            unitsTC.shortRepresentation = "nounits";
            ZoneUnitPrecisionColorType tcZ2V = new ZoneUnitPrecisionColorType();
            tcZ2V.shortName = "TC";
            tcZ2V.fullName = "Texture Class";
            tcZ2V.unit = unitsTC;
            tcZ2V.decimalPrecision = 1;
            tcZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(tcZ2V);

            CropRecordsPCL.ZoneModel.Units unitsSATN = new CropRecordsPCL.ZoneModel.Units();
            unitsSATN.shortName = "%Vol";
            unitsSATN.fullName = "Saturation by Volume (%Vol)";
            unitsSATN.shortRepresentation = "%Vol";
            ZoneUnitPrecisionColorType satnZ2V = new ZoneUnitPrecisionColorType();
            satnZ2V.shortName = "SATN";
            satnZ2V.fullName = "Saturation by Volume";
            satnZ2V.unit = unitsSATN;
            satnZ2V.decimalPrecision = 1;
            satnZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(satnZ2V);

            Units unitsInfiltrationProgram = new Units();
            unitsInfiltrationProgram.shortName = "mm/hr";
            unitsInfiltrationProgram.fullName = "Infiltration From Program (mm/hr)";
            unitsInfiltrationProgram.shortRepresentation = "mm/hr";
            ZoneUnitPrecisionColorType InfiltrationProgramZ2V = new ZoneUnitPrecisionColorType();
            InfiltrationProgramZ2V.shortName = "InfiltrationProgram";
            InfiltrationProgramZ2V.fullName = "Infiltration From Program";
            InfiltrationProgramZ2V.unit = unitsInfiltrationProgram;
            InfiltrationProgramZ2V.decimalPrecision = 1;
            InfiltrationProgramZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(InfiltrationProgramZ2V);

            Units unitsInfiltrationPaper = new Units();
            unitsInfiltrationPaper.shortName = "mm/hr";
            unitsInfiltrationPaper.fullName = "Infiltration From Paper (mm/hr)";
            unitsInfiltrationPaper.shortRepresentation = "mm/hr";
            ZoneUnitPrecisionColorType infiltrationPaperZ2V = new ZoneUnitPrecisionColorType();
            infiltrationPaperZ2V.shortName = "InfiltrationPaper";
            infiltrationPaperZ2V.fullName = "Infiltration From Paper";
            infiltrationPaperZ2V.unit = unitsInfiltrationPaper;
            infiltrationPaperZ2V.decimalPrecision = 1;
            infiltrationPaperZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(infiltrationPaperZ2V);

            // The unit shortName ("gcm^3") is what becomes the grid's Units text, not
            // shortRepresentation ("g/cm^3"). DetermineUnitsFromSelectedZoneMap returns shortName.
            CropRecordsPCL.ZoneModel.Units unitsMBD = new CropRecordsPCL.ZoneModel.Units();
            unitsMBD.shortName = "gcm^3";
            unitsMBD.fullName = "Matric Bulk Density (g/cm^3)";
            unitsMBD.shortRepresentation = "g/cm^3";
            ZoneUnitPrecisionColorType mbdZ2V = new ZoneUnitPrecisionColorType();
            mbdZ2V.shortName = "MBD";
            mbdZ2V.fullName = "Matric Bulk Density";
            mbdZ2V.unit = unitsMBD;
            mbdZ2V.decimalPrecision = 1;
            mbdZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(mbdZ2V);

            CropRecordsPCL.ZoneModel.Units unitsFC = new CropRecordsPCL.ZoneModel.Units();
            unitsFC.shortName = "%vol";
            unitsFC.fullName = "Field Capacity (%vol)";
            unitsFC.shortRepresentation = "%vol";
            ZoneUnitPrecisionColorType fcZ2V = new ZoneUnitPrecisionColorType();
            fcZ2V.shortName = "FC";
            fcZ2V.fullName = "Field Capacity";
            fcZ2V.unit = unitsFC;
            fcZ2V.decimalPrecision = 1;
            fcZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(fcZ2V);

            CropRecordsPCL.ZoneModel.Units unitsAW = new CropRecordsPCL.ZoneModel.Units();
            unitsAW.shortName = "cmcm-1";
            unitsAW.fullName = "Available Water (cm/cm)";
            unitsAW.shortRepresentation = "cm/cm";
            ZoneUnitPrecisionColorType awZ2V = new ZoneUnitPrecisionColorType();
            awZ2V.shortName = "AW";
            awZ2V.fullName = "Available Water";
            awZ2V.unit = unitsAW;
            awZ2V.decimalPrecision = 1;
            awZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(awZ2V);

            CropRecordsPCL.ZoneModel.Units unitsAA = new CropRecordsPCL.ZoneModel.Units();
            unitsAA.shortName = "pH";
            unitsAA.fullName = "pH (pH)";
            unitsAA.shortRepresentation = "pH";
            ZoneUnitPrecisionColorType aaZ2V = new ZoneUnitPrecisionColorType();
            aaZ2V.shortName = "pH";
            aaZ2V.fullName = "pH";
            aaZ2V.unit = unitsAA;
            aaZ2V.decimalPrecision = 1;
            aaZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(aaZ2V);

            CropRecordsPCL.ZoneModel.Units unitsAB = new CropRecordsPCL.ZoneModel.Units();
            unitsAB.shortName = "Organic Matter";
            unitsAB.fullName = "Organic Matter (%)";
            unitsAB.shortRepresentation = "%";
            ZoneUnitPrecisionColorType abZ2V = new ZoneUnitPrecisionColorType();
            abZ2V.shortName = "OM";
            abZ2V.fullName = "Organic Matter";
            abZ2V.unit = unitsAB;
            abZ2V.decimalPrecision = 1;
            abZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(abZ2V);

            CropRecordsPCL.ZoneModel.Units unitsAC = new CropRecordsPCL.ZoneModel.Units();
            unitsAC.shortName = "Nitrogen 0-24";
            unitsAC.fullName = "Nitrogen 0-24 (lbs/Acre)";
            unitsAC.shortRepresentation = "lbs/Acre";
            // Precision here is 2, while most entries use 1. The value is stored on the entry, and
            // this class does not read it.
            ZoneUnitPrecisionColorType acZ2V = new ZoneUnitPrecisionColorType();
            acZ2V.shortName = "N(N1-N2)";
            acZ2V.fullName = "Nitrogen 0-24";
            acZ2V.unit = unitsAC;
            acZ2V.decimalPrecision = 2;
            acZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(acZ2V);

            CropRecordsPCL.ZoneModel.Units unitsAD = new CropRecordsPCL.ZoneModel.Units();
            unitsAD.shortName = "Olsen Phosphorus";
            unitsAD.fullName = "Olsen Phosphorus (lbs/Acre)";
            unitsAD.shortRepresentation = "lbs/Acre";
            ZoneUnitPrecisionColorType adZ2V = new ZoneUnitPrecisionColorType();
            adZ2V.shortName = "PO_ppm";
            adZ2V.fullName = "Olsen Phosphorus";
            adZ2V.unit = unitsAD;
            adZ2V.decimalPrecision = 1;
            adZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(adZ2V);

            CropRecordsPCL.ZoneModel.Units unitsAE = new CropRecordsPCL.ZoneModel.Units();
            unitsAE.shortName = "Potassium";
            unitsAE.fullName = "Potassium (ppm)";
            unitsAE.shortRepresentation = "ppm";
            ZoneUnitPrecisionColorType aeZ2V = new ZoneUnitPrecisionColorType();
            aeZ2V.shortName = "K ppm";
            aeZ2V.fullName = "Potassium";
            aeZ2V.unit = unitsAE;
            aeZ2V.decimalPrecision = 0;
            aeZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(aeZ2V);

            CropRecordsPCL.ZoneModel.Units unitsAF = new CropRecordsPCL.ZoneModel.Units();
            unitsAF.shortName = "Sulfur 0-6";
            unitsAF.fullName = "Sulfur 0-6 (lbs/Acre)";
            unitsAF.shortRepresentation = "lbs/Acre";
            ZoneUnitPrecisionColorType afZ2V = new ZoneUnitPrecisionColorType();
            afZ2V.shortName = "S1 lb";
            afZ2V.fullName = "Sulfur 0-6";
            afZ2V.unit = unitsAF;
            afZ2V.decimalPrecision = 0;
            afZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(afZ2V);

            CropRecordsPCL.ZoneModel.Units unitsAG = new CropRecordsPCL.ZoneModel.Units();
            unitsAG.shortName = "Sulfur 6-24";
            unitsAG.fullName = "Sulfur 6-24 (lbs/Acre)";
            unitsAG.shortRepresentation = "lbs/Acre";
            ZoneUnitPrecisionColorType agZ2V = new ZoneUnitPrecisionColorType();
            agZ2V.shortName = "S2 lb";
            agZ2V.fullName = "Sulfur 6-24";
            agZ2V.unit = unitsAG;
            agZ2V.decimalPrecision = 0;
            agZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(agZ2V);

            CropRecordsPCL.ZoneModel.Units unitsAH = new CropRecordsPCL.ZoneModel.Units();
            unitsAH.shortName = "Zinc";
            unitsAH.fullName = "Zinc (ppm)";
            unitsAH.shortRepresentation = "ppm";
            ZoneUnitPrecisionColorType ahZ2V = new ZoneUnitPrecisionColorType();
            ahZ2V.shortName = "Zn ppm";
            ahZ2V.fullName = "Zinc";
            ahZ2V.unit = unitsAH;
            ahZ2V.decimalPrecision = 2;
            ahZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(ahZ2V);

            CropRecordsPCL.ZoneModel.Units unitsAI = new CropRecordsPCL.ZoneModel.Units();
            unitsAI.shortName = "Soluble Salts 0-6";
            unitsAI.fullName = "Soluble Salts 0-6 (mmhos/cm)";
            unitsAI.shortRepresentation = "mmhos/cm";
            ZoneUnitPrecisionColorType aiZ2V = new ZoneUnitPrecisionColorType();
            aiZ2V.shortName = "Salt 1";
            aiZ2V.fullName = "Soluble Salts 0-6";
            aiZ2V.unit = unitsAI;
            aiZ2V.decimalPrecision = 2;
            aiZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(aiZ2V);

            CropRecordsPCL.ZoneModel.Units unitsAJ = new CropRecordsPCL.ZoneModel.Units();
            unitsAJ.shortName = "Soluble Salts 6-24";
            unitsAJ.fullName = "Soluble Salts 6-24 (mmhos/cm)";
            unitsAJ.shortRepresentation = "mmhos/cm";
            ZoneUnitPrecisionColorType ajZ2V = new ZoneUnitPrecisionColorType();
            ajZ2V.shortName = "Salt 2";
            ajZ2V.fullName = "Soluble Salts 6-24";
            ajZ2V.unit = unitsAJ;
            ajZ2V.decimalPrecision = 0;
            ajZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(ajZ2V);

            // This entry and the next both have unit short name "Yield Goal", so choosing either
            // gives a grid whose Units text is "Yield Goal". The labels stay distinct: "Acres
            // Yield Goal (Bu/Acre)" and "Yield Goal (Bu/Acre)".
            CropRecordsPCL.ZoneModel.Units unitsAK = new CropRecordsPCL.ZoneModel.Units();
            unitsAK.shortName = "Yield Goal";
            unitsAK.fullName = "Acres Yield Goal (Bu/Acre)";
            unitsAK.shortRepresentation = "Bu/Acre";
            ZoneUnitPrecisionColorType akZ2V = new ZoneUnitPrecisionColorType();
            akZ2V.shortName = "Acres";
            akZ2V.fullName = "Acres Yield Goal";
            akZ2V.unit = unitsAK;
            akZ2V.decimalPrecision = 0;
            akZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(akZ2V);

            CropRecordsPCL.ZoneModel.Units unitsAL = new CropRecordsPCL.ZoneModel.Units();
            unitsAL.shortName = "Yield Goal";
            unitsAL.fullName = "Yield Goal (Bu/Acre)";
            unitsAL.shortRepresentation = "Bu/Acre";
            ZoneUnitPrecisionColorType alZ2V = new ZoneUnitPrecisionColorType();
            alZ2V.shortName = "Yield Goal";
            alZ2V.fullName = "Yield Goal";
            alZ2V.unit = unitsAL;
            alZ2V.decimalPrecision = 0;
            alZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(alZ2V);

            CropRecordsPCL.ZoneModel.Units unitsAM = new CropRecordsPCL.ZoneModel.Units();
            unitsAM.shortName = "46-0-0";
            unitsAM.fullName = "46-0-0 (lbs/Acre)";
            unitsAM.shortRepresentation = "lbs/Acre";
            ZoneUnitPrecisionColorType amZ2V = new ZoneUnitPrecisionColorType();
            amZ2V.shortName = "46-0-0";
            amZ2V.fullName = "46-0-0";
            amZ2V.unit = unitsAM;
            amZ2V.decimalPrecision = 1;
            amZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(amZ2V);

            CropRecordsPCL.ZoneModel.Units unitsAN = new CropRecordsPCL.ZoneModel.Units();
            unitsAN.shortName = "11-52-0";
            unitsAN.fullName = "11-52-0 (lbs/Acre)";
            unitsAN.shortRepresentation = "lbs/Acre";
            ZoneUnitPrecisionColorType anZ2V = new ZoneUnitPrecisionColorType();
            anZ2V.shortName = "11-52-0";
            anZ2V.fullName = "11-52-0";
            anZ2V.unit = unitsAN;
            anZ2V.decimalPrecision = 1;
            anZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(anZ2V);

            CropRecordsPCL.ZoneModel.Units unitsAO = new CropRecordsPCL.ZoneModel.Units();
            unitsAO.shortName = "Veris Surface";
            unitsAO.fullName = "Veris Surface (mmhos/cm)";
            unitsAO.shortRepresentation = "mmhos/cm";
            ZoneUnitPrecisionColorType aoZ2V = new ZoneUnitPrecisionColorType();
            aoZ2V.shortName = "Surface";
            aoZ2V.fullName = "Veris Surface";
            aoZ2V.unit = unitsAO;
            aoZ2V.decimalPrecision = 1;
            aoZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(aoZ2V);

            CropRecordsPCL.ZoneModel.Units unitsAP = new CropRecordsPCL.ZoneModel.Units();
            unitsAP.shortName = "Veris Deep";
            unitsAP.fullName = "Veris Deep (mmhos/cm)";
            unitsAP.shortRepresentation = "mmhos/cm";
            ZoneUnitPrecisionColorType apZ2V = new ZoneUnitPrecisionColorType();
            apZ2V.shortName = "Deep";
            apZ2V.fullName = "Veris Deep";
            apZ2V.unit = unitsAP;
            apZ2V.decimalPrecision = 1;
            apZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(apZ2V);

            // Two entries have the full name "Altitude". Their labels differ by unit, "Altitude
            // (meters)" here and "Altitude (Feet)" further down, so the text lookup still finds
            // exactly one.
            CropRecordsPCL.ZoneModel.Units unitsAQ = new CropRecordsPCL.ZoneModel.Units();
            unitsAQ.shortName = "Altitude";
            unitsAQ.fullName = "Altitude (meters)";
            unitsAQ.shortRepresentation = "meters";
            ZoneUnitPrecisionColorType aqZ2V = new ZoneUnitPrecisionColorType();
            aqZ2V.shortName = "237.578";
            aqZ2V.fullName = "Altitude";
            aqZ2V.unit = unitsAQ;
            aqZ2V.decimalPrecision = 3;
            aqZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(aqZ2V);

            CropRecordsPCL.ZoneModel.Units unitsAR = new CropRecordsPCL.ZoneModel.Units();
            unitsAR.shortName = "18-46-0";
            unitsAR.fullName = "18-46-0 (lbs/Acre)";
            unitsAR.shortRepresentation = "lbs/Acre";
            ZoneUnitPrecisionColorType arZ2V = new ZoneUnitPrecisionColorType();
            arZ2V.shortName = "18-46-0";
            arZ2V.fullName = "18-46-0";
            arZ2V.unit = unitsAR;
            arZ2V.decimalPrecision = 1;
            arZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(arZ2V);

            CropRecordsPCL.ZoneModel.Units unitsAS = new CropRecordsPCL.ZoneModel.Units();
            unitsAS.shortName = "0-0-60";
            unitsAS.fullName = "0-0-60 (lbs/Acre)";
            unitsAS.shortRepresentation = "lbs/Acre";
            ZoneUnitPrecisionColorType asZ2V = new ZoneUnitPrecisionColorType();
            asZ2V.shortName = "0-0-60";
            asZ2V.fullName = "0-0-60";
            asZ2V.unit = unitsAS;
            asZ2V.decimalPrecision = 0;
            asZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(asZ2V);

            CropRecordsPCL.ZoneModel.Units unitsAT = new CropRecordsPCL.ZoneModel.Units();
            unitsAT.shortName = "P1";
            unitsAT.fullName = "P1 (ppm)";
            unitsAT.shortRepresentation = "ppm";
            ZoneUnitPrecisionColorType atZ2V = new ZoneUnitPrecisionColorType();
            atZ2V.shortName = "P1";
            atZ2V.fullName = "P1";
            atZ2V.unit = unitsAT;
            atZ2V.decimalPrecision = 1;
            atZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(atZ2V);

            CropRecordsPCL.ZoneModel.Units unitsAU = new CropRecordsPCL.ZoneModel.Units();
            unitsAU.shortName = "Elevation";
            unitsAU.fullName = "Lidar Import Elevation (Feet)";
            unitsAU.shortRepresentation = "Feet";
            ZoneUnitPrecisionColorType auZ2V = new ZoneUnitPrecisionColorType();
            auZ2V.shortName = "Lidar Import";
            auZ2V.fullName = "Lidar Import Elevation";
            auZ2V.unit = unitsAU;
            auZ2V.decimalPrecision = 2;
            auZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(auZ2V);

            CropRecordsPCL.ZoneModel.Units unitsAV = new CropRecordsPCL.ZoneModel.Units();
            unitsAV.shortName = "Soil_P1_pp";
            unitsAV.fullName = "Soil_P1_pp (ppm)";
            unitsAV.shortRepresentation = "ppm";
            ZoneUnitPrecisionColorType avZ2V = new ZoneUnitPrecisionColorType();
            avZ2V.shortName = "Soil_P1_pp";
            avZ2V.fullName = "Soil_P1_pp";
            avZ2V.unit = unitsAV;
            avZ2V.decimalPrecision = 1;
            avZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(avZ2V);

            // The local is named unitsAW1 because unitsAW is already declared above in the same
            // method.
            CropRecordsPCL.ZoneModel.Units unitsAW1 = new CropRecordsPCL.ZoneModel.Units();
            unitsAW1.shortName = "Soil _pH_1";
            unitsAW1.fullName = "Soil _pH_1 (pH)";
            unitsAW1.shortRepresentation = "pH";
            ZoneUnitPrecisionColorType aw1Z2V = new ZoneUnitPrecisionColorType();
            aw1Z2V.shortName = "Soil _pH_1";
            aw1Z2V.fullName = "Soil _pH_1";
            aw1Z2V.unit = unitsAW1;
            aw1Z2V.decimalPrecision = 1;
            aw1Z2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(aw1Z2V);

            CropRecordsPCL.ZoneModel.Units unitsAX = new CropRecordsPCL.ZoneModel.Units();
            unitsAX.shortName = "Soil_Nitr_";
            unitsAX.fullName = "Soil_Nitr_ (lbs/Acre)";
            unitsAX.shortRepresentation = "lbs/Acre";
            ZoneUnitPrecisionColorType axZ2V = new ZoneUnitPrecisionColorType();
            axZ2V.shortName = "Soil_Nitr_";
            axZ2V.fullName = "Soil_Nitr_";
            axZ2V.unit = unitsAX;
            axZ2V.decimalPrecision = 1;
            axZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(axZ2V);

            CropRecordsPCL.ZoneModel.Units unitsAY = new CropRecordsPCL.ZoneModel.Units();
            unitsAY.shortName = "Veris Suface";
            unitsAY.fullName = "Veris Suface (EC Value)";
            unitsAY.shortRepresentation = "EC Value";
            ZoneUnitPrecisionColorType ayZ2V = new ZoneUnitPrecisionColorType();
            ayZ2V.shortName = "Shallow";
            ayZ2V.fullName = "Veris Suface";
            ayZ2V.unit = unitsAY;
            ayZ2V.decimalPrecision = 1;
            ayZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(ayZ2V);

            CropRecordsPCL.ZoneModel.Units unitsAZ = new CropRecordsPCL.ZoneModel.Units();
            unitsAZ.shortName = "EC Ratio";
            unitsAZ.fullName = "EC Ratio (percent)";
            unitsAZ.shortRepresentation = "percent";
            ZoneUnitPrecisionColorType azZ2V = new ZoneUnitPrecisionColorType();
            azZ2V.shortName = "EC_Ratio";
            azZ2V.fullName = "EC Ratio";
            azZ2V.unit = unitsAZ;
            azZ2V.decimalPrecision = 3;
            azZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(azZ2V);

            CropRecordsPCL.ZoneModel.Units unitsBA = new CropRecordsPCL.ZoneModel.Units();
            unitsBA.shortName = "OM Ratio";
            unitsBA.fullName = "OM Ratio (percent)";
            unitsBA.shortRepresentation = "percent";
            ZoneUnitPrecisionColorType baZ2V = new ZoneUnitPrecisionColorType();
            baZ2V.shortName = "OM_Ratio";
            baZ2V.fullName = "OM Ratio";
            baZ2V.unit = unitsBA;
            baZ2V.decimalPrecision = 3;
            baZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(baZ2V);

            CropRecordsPCL.ZoneModel.Units unitsBB = new CropRecordsPCL.ZoneModel.Units();
            unitsBB.shortName = "CEC";
            unitsBB.fullName = "CEC (units/Acre)";
            unitsBB.shortRepresentation = "units/Acre";
            ZoneUnitPrecisionColorType bbZ2V = new ZoneUnitPrecisionColorType();
            bbZ2V.shortName = "CEC";
            bbZ2V.fullName = "CEC";
            bbZ2V.unit = unitsBB;
            bbZ2V.decimalPrecision = 2;
            bbZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(bbZ2V);

            CropRecordsPCL.ZoneModel.Units unitsBC = new CropRecordsPCL.ZoneModel.Units();
            unitsBC.shortName = "Red";
            unitsBC.fullName = "Red (zone ID)";
            unitsBC.shortRepresentation = "zone ID";
            ZoneUnitPrecisionColorType bcZ2V = new ZoneUnitPrecisionColorType();
            bcZ2V.shortName = "Red";
            bcZ2V.fullName = "Red";
            bcZ2V.unit = unitsBC;
            bcZ2V.decimalPrecision = 1;
            bcZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(bcZ2V);

            CropRecordsPCL.ZoneModel.Units unitsBD = new CropRecordsPCL.ZoneModel.Units();
            unitsBD.shortName = "IR";
            unitsBD.fullName = "IR (zone ID)";
            unitsBD.shortRepresentation = "zone ID";
            ZoneUnitPrecisionColorType bdZ2V = new ZoneUnitPrecisionColorType();
            bdZ2V.shortName = "IR";
            bdZ2V.fullName = "IR";
            bdZ2V.unit = unitsBD;
            bdZ2V.decimalPrecision = 2;
            bdZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(bdZ2V);

            CropRecordsPCL.ZoneModel.Units unitsBE = new CropRecordsPCL.ZoneModel.Units();
            unitsBE.shortName = "Slope";
            unitsBE.fullName = "Slope (percent)";
            unitsBE.shortRepresentation = "percent";
            ZoneUnitPrecisionColorType beZ2V = new ZoneUnitPrecisionColorType();
            beZ2V.shortName = "Slope";
            beZ2V.fullName = "Slope";
            beZ2V.unit = unitsBE;
            beZ2V.decimalPrecision = 1;
            beZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(beZ2V);

            // Three entries use the unit short name "Elevation" with labels that differ by full
            // name: "Lidar Import Elevation (Feet)", "Curve Elevation (Feet)" and "Elevation
            // (Feet)".
            CropRecordsPCL.ZoneModel.Units unitsBF = new CropRecordsPCL.ZoneModel.Units();
            unitsBF.shortName = "Elevation";
            unitsBF.fullName = "Curve Elevation (Feet)";
            unitsBF.shortRepresentation = "Feet";
            ZoneUnitPrecisionColorType bfZ2V = new ZoneUnitPrecisionColorType();
            bfZ2V.shortName = "Curve";
            bfZ2V.fullName = "Curve Elevation";
            bfZ2V.unit = unitsBF;
            bfZ2V.decimalPrecision = 1;
            bfZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(bfZ2V);

            CropRecordsPCL.ZoneModel.Units unitsBG = new CropRecordsPCL.ZoneModel.Units();
            unitsBG.shortName = "Elevation";
            unitsBG.fullName = "Elevation (Feet)";
            unitsBG.shortRepresentation = "Feet";
            ZoneUnitPrecisionColorType bgZ2V = new ZoneUnitPrecisionColorType();
            bgZ2V.shortName = "Elevation";
            bgZ2V.fullName = "Elevation";
            bgZ2V.unit = unitsBG;
            bgZ2V.decimalPrecision = 2;
            bgZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(bgZ2V);

            CropRecordsPCL.ZoneModel.Units unitsBH = new CropRecordsPCL.ZoneModel.Units();
            unitsBH.shortName = "Altitude";
            unitsBH.fullName = "Altitude (Feet)";
            unitsBH.shortRepresentation = "Feet";
            ZoneUnitPrecisionColorType bhZ2V = new ZoneUnitPrecisionColorType();
            bhZ2V.shortName = "Altitude";
            bhZ2V.fullName = "Altitude";
            bhZ2V.unit = unitsBH;
            bhZ2V.decimalPrecision = 2;
            bhZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(bhZ2V);

            CropRecordsPCL.ZoneModel.Units unitsBI = new CropRecordsPCL.ZoneModel.Units();
            unitsBI.shortName = "Veris Norm Surface";
            unitsBI.fullName = "Veris Norm Surface (Tenths)";
            unitsBI.shortRepresentation = "Tenths";
            ZoneUnitPrecisionColorType biZ2V = new ZoneUnitPrecisionColorType();
            biZ2V.shortName = "Norm Surf";
            biZ2V.fullName = "Veris Norm Surface";
            biZ2V.unit = unitsBI;
            biZ2V.decimalPrecision = 2;
            biZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(biZ2V);

            CropRecordsPCL.ZoneModel.Units unitsBJ = new CropRecordsPCL.ZoneModel.Units();
            unitsBJ.shortName = "Veris Norm Deep";
            unitsBJ.fullName = "Veris Norm Deep (units/Acre)";
            unitsBJ.shortRepresentation = "units/Acre";
            ZoneUnitPrecisionColorType bjZ2V = new ZoneUnitPrecisionColorType();
            bjZ2V.shortName = "Norm Deep";
            bjZ2V.fullName = "Veris Norm Deep";
            bjZ2V.unit = unitsBJ;
            bjZ2V.decimalPrecision = 2;
            bjZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(bjZ2V);

            CropRecordsPCL.ZoneModel.Units unitsBK = new CropRecordsPCL.ZoneModel.Units();
            unitsBK.shortName = "0-24 n Nitrogen";
            unitsBK.fullName = "0-24 n Nitrogen (lbs/Acre)";
            unitsBK.shortRepresentation = "lbs/Acre";
            ZoneUnitPrecisionColorType bkZ2V = new ZoneUnitPrecisionColorType();
            bkZ2V.shortName = "NTot (0-24)";
            bkZ2V.fullName = "0-24 n Nitrogen";
            bkZ2V.unit = unitsBK;
            bkZ2V.decimalPrecision = 0;
            bkZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(bkZ2V);

            CropRecordsPCL.ZoneModel.Units unitsBL = new CropRecordsPCL.ZoneModel.Units();
            unitsBL.shortName = "Yield Goal";
            unitsBL.fullName = "Y1d1 Yield Goal (Bu/Acre)";
            unitsBL.shortRepresentation = "Bu/Acre";
            ZoneUnitPrecisionColorType blZ2V = new ZoneUnitPrecisionColorType();
            blZ2V.shortName = "Y1d1";
            blZ2V.fullName = "Y1d1 Yield Goal";
            blZ2V.unit = unitsBL;
            blZ2V.decimalPrecision = 1;
            blZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(blZ2V);

            CropRecordsPCL.ZoneModel.Units unitsBM = new CropRecordsPCL.ZoneModel.Units();
            unitsBM.shortName = "Mod";
            unitsBM.fullName = "Mod (Zone ID)";
            unitsBM.shortRepresentation = "Zone ID";
            ZoneUnitPrecisionColorType bmZ2V = new ZoneUnitPrecisionColorType();
            bmZ2V.shortName = "PELDANEX_IDX";
            bmZ2V.fullName = "Mod";
            bmZ2V.unit = unitsBM;
            bmZ2V.decimalPrecision = 3;
            bmZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(bmZ2V);

            CropRecordsPCL.ZoneModel.Units unitsBN = new CropRecordsPCL.ZoneModel.Units();
            unitsBN.shortName = "SFertLbRec";
            unitsBN.fullName = "SFertLbRec (ppm)";
            unitsBN.shortRepresentation = "ppm";
            ZoneUnitPrecisionColorType bnZ2V = new ZoneUnitPrecisionColorType();
            bnZ2V.shortName = "S fert lb";
            bnZ2V.fullName = "SFertLbRec";
            bnZ2V.unit = unitsBN;
            bnZ2V.decimalPrecision = 1;
            bnZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(bnZ2V);

            CropRecordsPCL.ZoneModel.Units unitsBO = new CropRecordsPCL.ZoneModel.Units();
            unitsBO.shortName = "Nitrogen Rec Lbs";
            unitsBO.fullName = "Nitrogen Rec Lbs (lbs/Acre)";
            unitsBO.shortRepresentation = "lbs/Acre";
            ZoneUnitPrecisionColorType boZ2V = new ZoneUnitPrecisionColorType();
            boZ2V.shortName = "N fert lb";
            boZ2V.fullName = "Nitrogen Rec Lbs";
            boZ2V.unit = unitsBO;
            boZ2V.decimalPrecision = 1;
            boZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(boZ2V);

            CropRecordsPCL.ZoneModel.Units unitsBP = new CropRecordsPCL.ZoneModel.Units();
            unitsBP.shortName = "Temp";
            unitsBP.fullName = "Temp (zone ID)";
            unitsBP.shortRepresentation = "zone ID";
            ZoneUnitPrecisionColorType bpZ2V = new ZoneUnitPrecisionColorType();
            bpZ2V.shortName = "Temp";
            bpZ2V.fullName = "Temp";
            bpZ2V.unit = unitsBP;
            bpZ2V.decimalPrecision = 1;
            bpZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(bpZ2V);

            CropRecordsPCL.ZoneModel.Units unitsBQ = new CropRecordsPCL.ZoneModel.Units();
            unitsBQ.shortName = "Depth";
            unitsBQ.fullName = "Depth (Inches)";
            unitsBQ.shortRepresentation = "Inches";
            ZoneUnitPrecisionColorType bqZ2V = new ZoneUnitPrecisionColorType();
            bqZ2V.shortName = "Depth";
            bqZ2V.fullName = "Depth";
            bqZ2V.unit = unitsBQ;
            bqZ2V.decimalPrecision = 1;
            bqZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(bqZ2V);

            CropRecordsPCL.ZoneModel.Units unitsBR = new CropRecordsPCL.ZoneModel.Units();
            unitsBR.shortName = "Sample Number";
            unitsBR.fullName = "Sample Number (zone ID)";
            unitsBR.shortRepresentation = "zone ID";
            ZoneUnitPrecisionColorType brZ2V = new ZoneUnitPrecisionColorType();
            brZ2V.shortName = "Sample Nbr";
            brZ2V.fullName = "Sample Number";
            brZ2V.unit = unitsBR;
            brZ2V.decimalPrecision = 0;
            brZ2V.colorType = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
            _allUnitDetails.Add(brZ2V);

            // Index 0 is the placeholder the run rejects. The three names are compared without
            // case against "Desert" and "RedYellowGreen", and any other name gives Rainbow.
            ColorGrids.Add("Choose Colour Grid");
            ColorGrids.Add("Rainbow");
            ColorGrids.Add("Desert");
            ColorGrids.Add("RedYellowGreen");
            // Selects the placeholder, so the user must choose a colour before a run is accepted.
            SelectedColorGrid = ColorGrids[0];

            // The "Smooth NxN grid" texts map in ProcessRunCommand to a radius of N/2 cells in
            // each direction.
            AvailableSmoothingGridTypes.Add("Choose Smoothing Operation:");
            AvailableSmoothingGridTypes.Add("None");
            AvailableSmoothingGridTypes.Add("Smooth 3x3 grid");
            AvailableSmoothingGridTypes.Add("Smooth 5x5 grid");
            AvailableSmoothingGridTypes.Add("Smooth 7x7 grid");
            AvailableSmoothingGridTypes.Add("Smooth 9x9 grid");
            // Selects the placeholder, so the user must pick a smoothing option, including "None",
            // before a run is accepted.
            SelectedGridSmoothing = AvailableSmoothingGridTypes[0];
        }
        /// <summary>
        /// When the field changes, the unit choice returns to the placeholder. Through the setter,
        /// this also resets the rows' units and both save file names.
        /// </summary>
        private void FieldSelection_SelectedFieldChanged(object sender, EventArgs e) => SelectedZoneMap = Zone2ValUnits[0];
        /// <summary>
        /// Unsubscribes from the field selector before base disposal. It reads _state, which is
        /// only set once Load has run.
        /// </summary>
        public override void Dispose()
        {
            _state.FieldSelectorViewModel.SelectedFieldChanged -= FieldSelection_SelectedFieldChanged;
            base.Dispose();
        }
        /// <summary>
        /// Holds the selected entry of Zone2ValUnits, a label such as "Organic Matter (%)". Setting
        /// it pushes the matching units text into every zone row, recomputes both output file names
        /// and then notifies the view.
        /// </summary>
        public string SelectedZoneMap
        {
            get => _selectedZoneMap;
            set
            {
                _selectedZoneMap = value;
                // The ZoneModel helper derives the units text from the catalogue for this label,
                // and UpdateUnitsForEachZone copies it into each row.
                UpdateUnitsForEachZone(CropRecordsPCL.ZoneModel.ZoneModel.GetStringUnitsOfTypeOfZoneGrid(_allUnitDetails, value));
                UpdateSaveFileName();
                UpdateSaveKMZFileName();
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// The lower bound used when CustomRange is on. It starts at 1, and
        /// UpdateMaxAndMinCustomRangeValuesIfNeeded can lower it to the smallest zone value.
        /// </summary>
        private double _lowerRange = 1;
        public double LowerRange
        {
            get => _lowerRange;
            set
            {
                _lowerRange = value;
                RaisePropertyChanged();
            }
        }

        public string SelectedColorGrid
        {
            get => _selectedColorGrid;
            set
            {
                _selectedColorGrid = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The upper bound used when CustomRange is on. It starts at 10, and
        /// UpdateMaxAndMinCustomRangeValuesIfNeeded can raise it to the largest zone value.
        /// </summary>
        private double _upperRange = 10;
        public double UpperRange
        {
            get => _upperRange;
            set
            {
                _upperRange = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Kept as a double for binding. The KMZ export casts it to int, which drops any fraction:
        /// 13.7 becomes zone 13.
        /// </summary>
        private double _utmZone = 13;
        public double UTMZone
        {
            get => _utmZone;
            set
            {
                _utmZone = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Paired with CustomRange, and the backing field is written before the partner is touched,
        /// so the mutual calls stop. Setting AutoRange to false while CustomRange is false sets
        /// CustomRange to true. That setter sees AutoRange already false, so it changes nothing
        /// back and does not widen the bounds.
        /// </summary>
        private bool _autoRange = true;
        public bool AutoRange
        {
            get => _autoRange;
            set
            {
                _autoRange = value;
                //the radio buttons should be mutually exclusive (i.e. if one isn't checked the other should be unchecked).
                if (_autoRange && CustomRange)
                {
                    CustomRange = false;
                }
                if (!_autoRange && !CustomRange)
                {
                    CustomRange = true;
                }

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Setting CustomRange to true while AutoRange is true sets AutoRange to false, whose
        /// setter sees CustomRange already true and stops. The bounds are then widened to cover the
        /// zone values. Setting it to false while AutoRange is false turns AutoRange back on.
        /// </summary>
        private bool _customRange;
        public bool CustomRange
        {
            get => _customRange;
            set
            {
                _customRange = value;
                //thr radio buttons shoudkd be mutually exclusive (i.e. if one isn't checked the other should be unchecked).
                if (_customRange && AutoRange)
                {
                    AutoRange = false;
                    UpdateMaxAndMinCustomRangeValuesIfNeeded();
                }
                if (!_customRange && !AutoRange)
                {
                    AutoRange = true;
                }

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Builds "MapLayers\" + the file stem the ZoneModel helper returns for the selected label
        /// + "_MM_DD.grd". The result goes through SaveGridFilename into Zone2ValGridSave.Path. A
        /// null or blank selection leaves the previous name in place.
        /// </summary>
        public void UpdateSaveFileName()
        {
            if(!string.IsNullOrWhiteSpace(_selectedZoneMap))
            { 
                // PadLeft(2, '0') turns month 3 into "03" and day 5 into "05", giving the suffix
                // "_03_05".
                string month = DateTime.Now.Month.ToString().PadLeft(2, '0');
                string day = DateTime.Now.Day.ToString().PadLeft(2, '0');

                SaveGridFilename = "MapLayers\\" + CropRecordsPCL.ZoneModel.ZoneModel.GetFilenameOfTypeOfZoneGrid(_allUnitDetails, SelectedZoneMap) + "_" + month + "_" + day + ".grd";
            }
        }

        /// <summary>
        /// Same stem and month/day suffix as the grid name, but placed under "MobileApp\" plus the
        /// four-digit year folder and ending ".kmz". The result goes into Zone2ValKMZSave.Path.
        /// </summary>
        public void UpdateSaveKMZFileName()
        {
            if (!string.IsNullOrWhiteSpace(_selectedZoneMap))
            {

                string year = DateTime.Now.Year.ToString();
                string month = DateTime.Now.Month.ToString().PadLeft(2, '0');
                string day = DateTime.Now.Day.ToString().PadLeft(2, '0');

                SaveKMZFilename = "MobileApp\\" + year + "\\" + CropRecordsPCL.ZoneModel.ZoneModel.GetFilenameOfTypeOfZoneGrid(_allUnitDetails, SelectedZoneMap) + "_" + month + "_" + day + ".kmz";
            }
        }

        /// <summary>
        /// Writes the same units text into every row, ten after Load. It runs from the
        /// SelectedZoneMap setter, so ZonesAndValues must already exist.
        /// </summary>
        public void UpdateUnitsForEachZone(string selectedZoneUnit)
        {
            for (int i = 0; i < ZonesAndValues.Count; i++)
            {
               
                    ZonesAndValues[i].ZoneUnits = selectedZoneUnit;
                
            }
        }

        /// <summary>
        /// The private setter widens the custom bounds to the new rows' values and subscribes the
        /// list-changed handler. The handler is attached to each list assigned here and is not
        /// detached from a previous one.
        /// </summary>
        public BindingList<ZonesAndValuesRow> ZonesAndValues
        {
            get => _zonesAndValues;
            private set
            {
                _zonesAndValues = value;
                UpdateMaxAndMinCustomRangeValuesIfNeeded();
                _zonesAndValues.ListChanged += Zone2ValListChanged;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The bounds only ever widen. With zone values 2 to 8 and a range of 1 to 10 nothing
        /// changes. With values 0.5 to 12 the range becomes 0.5 to 12. If every ZoneValue is null,
        /// min is double.MaxValue and max is double.MinValue, so neither bound moves.
        /// </summary>
        public void UpdateMaxAndMinCustomRangeValuesIfNeeded()
        {
            double min = MinimumValueOfAllRanges();
            if (LowerRange > min)
            {
                LowerRange = min;
            }
            double max = MaximumValueOfAllRanges();
            if (UpperRange < max)
            {
                UpperRange = max;
            }
        }
        /// <summary>
        /// Each read of this property creates a new RelayCommand instance around ColumnClicked.
        /// </summary>
        public ICommand ColumnCommand => new CropRecordsWPF.RelayCommand<string>(ColumnClicked);

        int _progressBarProgress = 0;
        public int ProgressBarProgress
        {
            get => _progressBarProgress;
            set
            {
                _progressBarProgress = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 17 equals the UpdateProgress steps in a full run: four single steps before the zone
        /// loop, ten in the loop (one per zone), one before colouring and two at the end.
        /// </summary>
        int _progressBarMaximum = 17;
        public int ProgressBarMaximum
        {
            get => _progressBarMaximum;
            set
            {
                _progressBarMaximum = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Also writes Zone2ValGridSave.Path, so that component must exist before this is set.
        /// LoadOnUIThread ensures this by building it before selecting a unit.
        /// </summary>
        private string _saveGridFilename = "";
        public string SaveGridFilename
        {
            get => _saveGridFilename;
            set
            {
                _saveGridFilename = value;
                Zone2ValGridSave.Path = _saveGridFilename;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Mirrors the value into Zone2ValKMZSave.Path, which the KMZ export reads.
        /// </summary>
        private string _saveKMZFilename = "";
        public string SaveKMZFilename
        {
            get => _saveKMZFilename;
            set
            {
                _saveKMZFilename = value;
                Zone2ValKMZSave.Path = _saveKMZFilename;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// True from the start of ExecuteRunCommandAsync until its finally block. While it is set,
        /// RunCommand cannot execute and Cancel waits for the run to stop.
        /// </summary>
        bool _isCancelable_RunCommand;
        public bool IsCancelable_RunCommand
        {
            get => _isCancelable_RunCommand;
            set
            {
                _isCancelable_RunCommand = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// True while ExecuteAutoInterpolateCommandAsync is in progress, which makes
        /// CanExecuteAutoInterpolateCommand return false.
        /// </summary>
        bool _isCancelable_AutoInterpolateCommand;
        public bool IsCancelable_AutoInterpolateCommand
        {
            get => _isCancelable_AutoInterpolateCommand;
            set
            {
                _isCancelable_AutoInterpolateCommand = value;
                RaisePropertyChanged();
            }
        }
        private string _selectedGridSmoothing;
        public string SelectedGridSmoothing
        {
            get => _selectedGridSmoothing;
            set
            {
                _selectedGridSmoothing = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Shows "Working" once a run passes validation. CompleteRun sets it back to "RUN".
        /// </summary>
        string _runText = "RUN";
        public string RunText
        {
            get => _runText;
            set
            {
                _runText = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Passed to SaveGrid and CreateKmz. It also decides whether an existing KMZ at the
        /// destination triggers a Yes/No question or is deleted silently.
        /// </summary>
        private bool _warnMe = true;
        public bool WarnMe
        {
            get => _warnMe;
            set
            {
                _warnMe = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// With no run in progress, this clears both grids and the progress bar before CancelRun.
        /// With a run in progress, CancelRun first waits for the run to reach its cancellation
        /// point or finish. Each read of the property builds a new command.
        /// </summary>
        public ICommand CancelCommand => new CropRecordsWPF.DelegateCommand(() =>
        {
            if (!IsCancelable_RunCommand)
            {
                ClearGrids();
                ProgressBarProgress = 0;
            }
            CancelRun("Zone2Val Cancelled");

        });
        /// <summary>
        /// async void, so the calling command returns at the first await while the polling
        /// continues on the caller's context. CompleteRun runs in either case, restoring RunText
        /// and setting the status message.
        /// </summary>
        private async void CancelRun(string statusMessage)
        {
            if (IsCancelable_RunCommand)
            {
                _isCancelling_RunCommand = true;
                // This waits, without blocking the calling thread, polling every 100 ms until the run
                // clears the flag. The run clears it at the cancellation check after the grid loads, at the
                // end of a completed run, and in the finally block of ExecuteRunCommandAsync. A
                // run that returns some other way still clears it, through that finally block.
                while (_isCancelling_RunCommand) //wait until cancellation finished
                {
                    await Task.Delay(100);
                }
            }
            CompleteRun(statusMessage);
        }
        /// <summary>
        /// Restores the idle button text, clears IsCancelable_RunCommand and writes the status
        /// line. Both the successful and failed run paths, and cancellation, end here.
        /// </summary>
        private void CompleteRun(string statusMessage)
        {
            RunText = "RUN";
            IsCancelable_RunCommand = false;

            UpdateStatusMessage(statusMessage);
        }

        public CropRecordsWPF.IAsyncCommand AutoInterpolateCommand { get; private set; }
        /// <summary>
        /// Blocks a second auto-interpolation while IsCancelable_AutoInterpolateCommand is set.
        /// </summary>
        private bool CanExecuteAutoInterpolateCommand()
        {
            if (IsCancelable_AutoInterpolateCommand) { return false; }
            return true;
        }
        bool _isCancelable;
        public bool IsCancelable
        {
            get => _isCancelable;
            set
            {
                _isCancelable = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// The finally block clears both auto-interpolation flags even when the work throws, so the
        /// command becomes executable again.
        /// </summary>
        private async Task ExecuteAutoInterpolateCommandAsync()
        {
            try
            {
                IsCancelable_AutoInterpolateCommand = true;
                await ProcessAutoInterpolateCommandAsync();
            }
            finally
            {
                _isCancelling_AutoInterpolateCommand = false;
                IsCancelable_AutoInterpolateCommand = false;
            }
        }
        /// <summary>
        /// Runs the auto-interpolation work on a thread-pool thread, away from the UI thread.
        /// </summary>
        public Task ProcessAutoInterpolateCommandAsync()
        {
            return Task.Run(() => { ProcessAutoInterpolateCommand(); });
        }

        public CropRecordsWPF.IAsyncCommand RunCommand { get; private set; }
        /// <summary>
        /// False during a run, because IsCancelable_RunCommand stays set until
        /// ExecuteRunCommandAsync's finally block.
        /// </summary>
        private bool CanExecuteRunCommand()
        {
            if (IsCancelable_RunCommand) { return false; }
            return true;
        }

        /// <summary>
        /// The finally block clears the cancel request as well as the running flag. A CancelRun
        /// that is still polling therefore stops waiting even if the run ended by a validation
        /// return or an exception.
        /// </summary>
        private async Task ExecuteRunCommandAsync()
        {
            try
            {
                IsCancelable_RunCommand = true;
                await ProcessRunCommandAsync();
            }
            finally
            {
                _isCancelling_RunCommand = false;
                IsCancelable_RunCommand = false;
            }

        }
        /// <summary>
        /// Task.Run unwraps the Task returned by the async lambda, so awaiting this waits for
        /// ProcessRunCommand to finish, not just for it to start.
        /// </summary>
        public Task ProcessRunCommandAsync()
        {
            return Task.Run(async () => { await ProcessRunCommand(); });
        }
        private async Task ColumnClicked(string columnClicked)
        {
            //Nothing here to process column clicks
        }

        private void Zone2ValListChanged(object sender, ListChangedEventArgs e)
        { 
            //Nothing here to process list changes
        }

        /// <summary>
        /// Adds up to numSteps but stops at ProgressBarMaximum. At 16 of 17, UpdateProgress(3)
        /// leaves the bar at 17.
        /// </summary>
        public void UpdateProgress(int numSteps)
        {
            for (int i = 0; i < numSteps; i++)
            {
                if (ProgressBarProgress < ProgressBarMaximum)
                {
                    ProgressBarProgress++;
                }
            }
        }
        /// <summary>
        /// Writes to the shared workflow status, so other views bound to it see the message too.
        /// </summary>
        private void UpdateStatusMessage(string statusMessage)
        {
            _state.Status.StatusMessage = statusMessage;
        }
        /// <summary>
        /// Run at the start of each run or auto-interpolation, so results and progress from a
        /// previous attempt do not stay on screen.
        /// </summary>
        private void ResetPage()
        {
            ClearGrids();
            ProgressBarProgress = 0;
            UpdateStatusMessage(string.Empty);
        }
        /// <summary>
        /// Drops both the loaded zone grid and the result grid from their display components.
        /// </summary>
        protected override void ClearGrids()
        {
            ZoneMap.Grid.SurferGrid = null;
            Zone2ValTransmogrified.Grid.SurferGrid = null;
        }

        /// <summary>
        /// Skips rows whose ZoneValue is null. With values 4, null and 2.5 the result is 2.5. With
        /// no non-null values it returns double.MaxValue.
        /// </summary>
        public double MinimumValueOfAllRanges()
        {
            double minimum = double.MaxValue;
            for (int i = 0; i < _zonesAndValues.Count; i++)
            {
                if (_zonesAndValues[i].ZoneValue != null && _zonesAndValues[i].ZoneValue < minimum)
                {
                    minimum = (double)_zonesAndValues[i].ZoneValue;
                }
            }

            return minimum;
        }

        /// <summary>
        /// The mirror of MinimumValueOfAllRanges. With values 4, null and 2.5 it returns 4, and
        /// with no non-null values it returns double.MinValue.
        /// </summary>
        public double MaximumValueOfAllRanges()
        {
            double maximum = double.MinValue;
            for (int i = 0; i < _zonesAndValues.Count; i++)
            {
                if (_zonesAndValues[i].ZoneValue != null && _zonesAndValues[i].ZoneValue > maximum)
                {
                    maximum = (double)_zonesAndValues[i].ZoneValue;
                }
            }

            return maximum;
        }
        /// <summary>
        /// Runs on a worker thread and works in stages: validate the inputs, record settings, load
        /// the zone grid, check for cancellation, check the grid's colour table, map zones to
        /// values, smooth, clamp to the range, colour, set units, save the grid, export the KMZ,
        /// then store timing. Each validation failure shows a dialog on the UI thread and returns.
        /// </summary>
        public async Task ProcessRunCommand()
        {
            try
            {
                ResetPage();

                // The path is relative to the field folder and is joined to GKFieldFolderPath
                // later.
                if (string.IsNullOrWhiteSpace(ZoneMap.Path))
                {
                    string message = "You need to load a Zone Map Grid first before you can run this process.";
                    RunOnUIThread(() => Helper.Dialog.showMessageBox(ParentWindow, message, "Error",
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error));
                    return;
                }

                // Each placeholder is detected by comparing the selection with index 0 of its
                // list, so those first items must stay where they are.
                if (SelectedColorGrid == ColorGrids[0])
                {
                    string message = "You need to choose a colour grid before you can run this process.";
                    RunOnUIThread(() => Helper.Dialog.showMessageBox(ParentWindow, message, "Error",
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error));
                    return;
                }
                if (SelectedGridSmoothing == AvailableSmoothingGridTypes[0])
                {
                    string message = "You need to choose a smoothing operation (or choose no smoothing) before you can run this process.";
                    RunOnUIThread(() => Helper.Dialog.showMessageBox(ParentWindow, message, "Error",
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error));
                    return;
                }

                if (SelectedZoneMap == Zone2ValUnits[0])
                {
                    string message = "You need to choose some units first before you can run this process.";
                    RunOnUIThread(() => Helper.Dialog.showMessageBox(ParentWindow, message, "Error",
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error));
                    return;
                }
                else
                {
                    // When ZoneValue has no value, its ToString gives an empty string, so this
                    // catches an empty zone. The message numbers zones from 1, so row 0 is
                    // reported as zone 1.
                    for (int i = 0; i < 10; i++)
                    {
                        if (string.IsNullOrWhiteSpace(_zonesAndValues[i].ZoneValue.ToString()))
                        {
                            string message = "You need to load a Zone Value for zone " + (i + 1).ToString() + " before you can run this process.";
                            RunOnUIThread(() => Helper.Dialog.showMessageBox(ParentWindow, message, "Error",
                                System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error));
                            return;
                        }
                    }

                    // The custom-range checks only apply when CustomRange is on. With AutoRange
                    // on, the bounds are ignored here and the clamp step is skipped.
                    if (CustomRange && LowerRange == UpperRange)
                    {
                        string message = "You need to change the ranges so they are not the same before you can run this process.";
                        RunOnUIThread(() => Helper.Dialog.showMessageBox(ParentWindow, message, "Error",
                            System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error));
                        return;
                    }

                    // For example, zone values from 2 to 8 with LowerRange 3 are rejected here,
                    // because the lower bound must not exceed the smallest zone value.
                    if (CustomRange && LowerRange > MinimumValueOfAllRanges())
                    {
                        string message = "The lower range is more than the smallest range you have defined above, " +
                            "so the grid won't look right. You need to change the lower range so it is less than or equal to " +
                            "the lowest zone number before you can run this process.";
                        RunOnUIThread(() => Helper.Dialog.showMessageBox(ParentWindow, message, "Error",
                            System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error));
                        return;
                    }

                    // For example, zone values from 2 to 8 with UpperRange 7 are rejected, because
                    // the upper bound must reach the largest zone value.
                    if (CustomRange && UpperRange < MaximumValueOfAllRanges())
                    {
                        string message = "The maximum range is less than the largest range you have defined above, " +
                            "so the grid won't look right. You need to change the upper range so it is more than or equal to " +
                            "the largest zone number before you can run this process.";
                        RunOnUIThread(() => Helper.Dialog.showMessageBox(ParentWindow, message, "Error",
                            System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error));
                        return;
                    }

                    if (CustomRange && LowerRange >= UpperRange)
                    {
                        string message = "The upper range is less than the lower range, so the grid won't look right. You need to change one of the ranges before you can run this process.";
                        RunOnUIThread(() => Helper.Dialog.showMessageBox(ParentWindow, message, "Error",
                            System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error));
                        return;
                    }

                    // The KMZ is built from the saved grid file, so a KMZ request without a grid
                    // save is refused.
                    if (Zone2ValKMZSave.IsChecked && !Zone2ValGridSave.IsChecked)
                    {
                        string message = "If you want a KMZ, then you must 'save' a grid also. You need to check the 'save' grid before you can run this process.";
                        RunOnUIThread(() => Helper.Dialog.showMessageBox(ParentWindow, message, "Error",
                            System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error));
                        return;
                    }

                    // First of the seventeen progress steps counted in ProgressBarMaximum.
                    UpdateProgress(1);

                    // Reset first so that values from an earlier run do not carry over into this
                    // run's performance record.
                    _statisticsObjectOfZone2ValForm.ClearObject();

                    _statisticsObjectOfZone2ValForm.dt01_started = DateTime.Now;
                    _statisticsObjectOfZone2ValForm.filenameZoneMap = ZoneMap.Path;
                    _statisticsObjectOfZone2ValForm.filenameSaveAsGrid = Zone2ValGridSave.Path;
                    _statisticsObjectOfZone2ValForm.filenameSaveAsKMZ = Zone2ValKMZSave.Path;
                    _statisticsObjectOfZone2ValForm.gridColorMap = SelectedColorGrid;
                    _statisticsObjectOfZone2ValForm.gridType = SelectedZoneMap;
                    _statisticsObjectOfZone2ValForm.gridSmoothing = SelectedGridSmoothing;
                    _statisticsObjectOfZone2ValForm.gridCustomRange = CustomRange;
                    _statisticsObjectOfZone2ValForm.gridCustomRangeMax = UpperRange;
                    _statisticsObjectOfZone2ValForm.gridCustomRangeMin = LowerRange;
                    _statisticsObjectOfZone2ValForm.saveGrid = Zone2ValGridSave.IsChecked;
                    _statisticsObjectOfZone2ValForm.saveKMZ = Zone2ValKMZSave.IsChecked;
                    // Records processor details returned by GlobalState alongside the run's
                    // settings.
                    _statisticsObjectOfZone2ValForm.VersionAndComputer = GlobalState.ProcessorInformation().ToString();

                    UpdateProgress(1);

                    // Kept in a local for the custom-range save further down.
                    var swatMapsGenerator = _state.SwatMapsGenerator;

                    UpdateStatusMessage("Running Value-assigned Zone Map grid generation...");
                    RunText = "Working";

                    // Loads the zone map from the field folder. Any load failure raises an
                    // exception that the catch block reports.
                    ZoneMap.Grid.SurferGrid = CropRecordsPCL.GIS.SurferGrid.GridLoader.LoadGridFromFile(   
                        _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + ZoneMap.Path);
                    UpdateProgress(1);

                    // The run's only cancellation check. Clearing the flag is what releases
                    // CancelRun's wait, and returning here skips CompleteRun because CancelRun
                    // calls it itself.
                    if (_isCancelling_RunCommand)
                    {
                        _isCancelling_RunCommand = false;
                        return;
                    }

                    UpdateProgress(1);
                    // The grid's colour table must contain exactly 11 distinct colours. A count of
                    // 10 or 12, for example, stops the run with a dialog.
                    if (CropRecordsPCL.GIS.SurferGrid.GridColTab_DistinctColorCounter.CountDistinctGridColors(ZoneMap.Grid.SurferGrid.GridColTab) != 11)
                    {
                        string message = "This grid (" + _state.FieldSelectorViewModel.GKFieldFolderPath +
                            "\\" + ZoneMap.Path + ") doesn't look like a KMeansed grid. This program needs " +
                            "a Swat Map before you can run this process.";
                        RunOnUIThread(() => Helper.Dialog.showMessageBox(ParentWindow, message, "Error",
                            System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error));
                        return;
                    }

                    // Copies the ten zone values in zone order, so element i is the value for zone
                    // i+1. The casts cannot fail on null, because every row was checked above.
                    double[] zonesAndValues = new double[10];
                    for (int i = 0; i < 10; i++)
                    {
                        zonesAndValues[i] = (double)_zonesAndValues[i].ZoneValue;
                        UpdateProgress(1);
                    }


                    // Clones the loaded grid and puts each zone's value into its cells, tagged
                    // with the units text derived for the selected label. The input grid itself
                    // stays as loaded.
                    _workingGrid = CropRecordsPCL.GIS.SurferGrid.GridZoneValuesSetter.CloneAndConvertEachZoneToDefinedValue(
                        ZoneMap.Grid.SurferGrid, zonesAndValues, CropRecordsPCL.ZoneModel.ZoneModel.GetStringUnitsOfTypeOfZoneGrid(_allUnitDetails, SelectedZoneMap));
                    
                    // The radius in each direction is half the window width in cells times the
                    // resolution. With an XResolution of 10, 3x3 gives 1.5 × 10 = 15 and 9x9 gives
                    // 4.5 × 10 = 45. Each smoothing call returns a new grid.
                    if (SelectedGridSmoothing != "None")
                    {
                        if (SelectedGridSmoothing == "Smooth 3x3 grid")
                        {
                            _workingGrid = CropRecordsPCL.GIS.SurferGrid.GridSmoother.CloneAndSmoothXByX(_workingGrid, true, 1.5 * _workingGrid.XResolution, 1.5 * _workingGrid.YResolution);
                        }
                        else if (SelectedGridSmoothing == "Smooth 5x5 grid")
                        {
                            _workingGrid = CropRecordsPCL.GIS.SurferGrid.GridSmoother.CloneAndSmoothXByX(_workingGrid, true, 2.5 * _workingGrid.XResolution, 2.5 * _workingGrid.YResolution);
                        }
                        else if (SelectedGridSmoothing == "Smooth 7x7 grid")
                        {
                            _workingGrid = CropRecordsPCL.GIS.SurferGrid.GridSmoother.CloneAndSmoothXByX(_workingGrid, true, 3.5 * _workingGrid.XResolution, 3.5 * _workingGrid.YResolution);
                        }
                        else if (SelectedGridSmoothing == "Smooth 9x9 grid")
                        {
                            _workingGrid = CropRecordsPCL.GIS.SurferGrid.GridSmoother.CloneAndSmoothXByX(_workingGrid, true, 4.5 * _workingGrid.XResolution, 4.5 * _workingGrid.YResolution);
                        }
                        else
                        {
                            // An unknown smoothing text does not stop the run. It shows a dialog
                            // and carries on with the unsmoothed grid.
                            string message = "An invalid smoothing operation was chosen(" + SelectedGridSmoothing +
                                "). Sorry, I don't know what to smooth here, so I will continue, but won't smooth anything.";
                            RunOnUIThread(() => Helper.Dialog.showMessageBox(ParentWindow, message, "Error",
                                System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error));
                        }
                    }


                    // With CustomRange on, each cell is limited by LowerRange and UpperRange. With
                    // AutoRange on, the grid keeps its own range.
                    if (!AutoRange)
                    {
                        _workingGrid = CropRecordsPCL.GIS.SurferGrid.GridLowerAndUpperRangeByPixelSetter.SetLowerAndUpperRangeOnGridByPixel(
                            _workingGrid, LowerRange,UpperRange);
                    }



                    UpdateProgress(1);
                    // Compares in lower case, so "desert" also matches. Any text other than the
                    // two named maps gives Rainbow.
                    if (_selectedColorGrid.ToLower() == "Desert".ToLower())
                    {
                        _workingGrid.LegendSettings.ColorMap = CropRecordsPCL.GIS.GridColorMapTypes.Desert;
                    }
                    else if (_selectedColorGrid.ToLower() == "RedYellowGreen".ToLower())
                    {
                        _workingGrid.LegendSettings.ColorMap = CropRecordsPCL.GIS.GridColorMapTypes.RedYellowGreen;
                    }
                    else
                    {
                        _workingGrid.LegendSettings.ColorMap = CropRecordsPCL.GIS.GridColorMapTypes.Rainbow;
                    }

                    // Gives the grid the unit shortName for the chosen label. For example, "Matric
                    // Bulk Density (g/cm^3)" gives "gcm^3". A label that matches no unit throws,
                    // and the catch block reports it.
                    _workingGrid.Units = DetermineUnitsFromSelectedZoneMap(SelectedZoneMap);
                    // Shows the finished grid in the result component before any file is written.
                    Zone2ValTransmogrified.Grid.SurferGrid = _workingGrid;

                    if (Zone2ValGridSave.IsChecked)
                    {
                        // With AutoRange on, the base class's grid saver writes the file on the UI
                        // thread and handles WarnMe itself.
                        if (AutoRange)
                        {
                            RunOnUIThread(() => GridSaver1.SaveGrid(_workingGrid, Zone2ValGridSave.IsChecked,
                                _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + Zone2ValGridSave.Path, WarnMe));
                        }
                        else
                        {
                            // With CustomRange on, the overwrite question is asked whether or not
                            // WarnMe is set. The flag is read after RunOnUIThread returns, so this
                            // path relies on that call having run the lambda by then.
                            bool _okToOverwrite = false;
                            RunOnUIThread(() =>
                            {
                                if (System.IO.File.Exists(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + Zone2ValGridSave.Path))
                                {
                                    string message = "File " + _state.FieldSelectorViewModel.GKFieldFolderPath +
                                        "\\" + Zone2ValGridSave.Path + " exists. Do you want to overwrite?";
                                    if (System.Windows.MessageBoxResult.Yes == Helper.Dialog.showMessageBox(ParentWindow, message, "File Exists",
                                        System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.Yes))
                                    {
                                        _okToOverwrite = true;
                                    }
                                    else
                                    {
                                        _okToOverwrite = false;
                                    }
                                }
                                else
                                {
                                    _okToOverwrite = true;
                                }
                            });

                            if (_okToOverwrite && Zone2ValGridSave.IsChecked)
                            {
                                // Saves with the custom bounds. The false argument is passed as
                                // given to the generator.
                                swatMapsGenerator.SaveGridWithCustomRanges(_workingGrid, _state.FieldSelectorViewModel.GKFieldFolderPath +
                                    "\\" + Zone2ValGridSave.Path, false, _lowerRange, _upperRange);
                            }
                        }
                    }

                    // The KMZ is made from the grid file just saved. The earlier check ensures a
                    // grid save was requested whenever this runs.
                    if (Zone2ValKMZSave.IsChecked)
                    {
                        // The grid path is split into folder and file name to point the GrdFile
                        // reader at the saved grid.
                        string gridPathName = _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + Zone2ValGridSave.Path;
                        string gridPathNameDirectory = Path.GetDirectoryName(gridPathName);
                        string gridPathNameNoDirectory = Path.GetFileName(gridPathName);
                        string gridPathNameNoDirectoryExtensionRemoved = Path.GetFileNameWithoutExtension(gridPathName);

                        string KMZPathName = _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + Zone2ValKMZSave.Path;
                        string KMZPathNameDirectory = Path.GetDirectoryName(KMZPathName);
                        string KMZPathNameNoDirectory = Path.GetFileName(KMZPathName);
                        string KMZPathNameNoDirectoryExtensionRemoved = Path.GetFileNameWithoutExtension(KMZPathName);
                        // The KMZ is first produced in the grid's folder, under the KMZ file's
                        // base name with ".kmz", and then moved to its own folder below.
                        CropRecordsPCL.GIS.MultiKMZExport.GrdFile m_grd = new CropRecordsPCL.GIS.MultiKMZExport.GrdFile(gridPathNameDirectory,
                            gridPathNameNoDirectory, KMZPathNameNoDirectoryExtensionRemoved + ".kmz");

                        m_grd.CreatePointFabric();

                        //need to also load information based upon the UTM zone.
                        bool DD83_WGS84 = true;
                        // The cast drops any fraction of the UTMZone setting. The value is stored
                        // on the grid and passed to both the point fabric and the KMZ creator.
                        _workingGrid.UTMZone = (int)UTMZone;

                        m_grd.pointfabric.LoadUTM(_workingGrid.UTMZone, DD83_WGS84);
                        CropRecordsPCL.GIS.MultiKMZExport.KMZCreator.CreateKmz(m_grd, gridPathNameDirectory, WarnMe,
                                KMZPathNameNoDirectoryExtensionRemoved, new CropRecordsPCL.GIS.SurferGrid.GridLegendSettings()
                                { ColorMap = _workingGrid.LegendSettings.ColorMap }, "", "", "", true, _workingGrid.UTMZone, null);

                        // For example, a grid at "MapLayers\X_03_05.grd" and a KMZ path of
                        // "MobileApp\<year>\X_03_05.kmz" produce the field folder's
                        // "MapLayers\X_03_05.kmz", which is then moved to the field folder's
                        // "MobileApp\<year>\X_03_05.kmz".
                        string fullPathOutput = gridPathNameDirectory + "\\" + KMZPathNameNoDirectory;
                        //Value-assigned Zone Map KMZ
                        string destination = KMZPathNameDirectory + "\\" + KMZPathNameNoDirectory;
                        
                        // With WarnMe on, an existing destination prompts the user. When there is
                        // no destination file, its folders are created and the new file is moved
                        // in.
                        if (WarnMe)
                        {
                            if (File.Exists(destination))
                            {
                                System.Windows.MessageBoxResult result = System.Windows.MessageBoxResult.None;
                                RunOnUIThread(() => result = Helper.Dialog.showMessageBox(ParentWindow, "File " + destination + " exists. Overwrite?",
                                "Question", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.Yes));
                                // A No answer leaves the old KMZ at the destination and the new
                                // one at fullPathOutput in the grid folder.
                                if (result == System.Windows.MessageBoxResult.Yes)
                                {
                                    File.Delete(destination);
                                    File.Move(fullPathOutput, destination);
                                }
                            }
                            else
                            {
                                CropRecordsPCL.Helper.FilePaths_Helper.MakeFoldersIfTheyDontExist(destination);
                                File.Move(fullPathOutput, destination);
                            }
                        }
                        else
                        {
                            // Without WarnMe, an existing KMZ is deleted without asking. The
                            // destination folder is created before the move.
                            if (File.Exists(destination))
                            {
                                File.Delete(destination);
                            }
                            CropRecordsPCL.Helper.FilePaths_Helper.MakeFoldersIfTheyDontExist(destination);
                            File.Move(fullPathOutput, destination);
                        }
                    }
                    // The last two of the seventeen progress steps.
                    UpdateProgress(1);
                    UpdateProgress(1);

                    // Elapsed time is measured in seconds from the dt01_started stamp set before
                    // validation passed to the settings record.
                    _statisticsObjectOfZone2ValForm.dt02_ended = DateTime.Now;
                    _statisticsObjectOfZone2ValForm.elapsedTime = (_statisticsObjectOfZone2ValForm.dt02_ended - _statisticsObjectOfZone2ValForm.dt01_started).TotalSeconds;

                    // Stores the serialized settings and timing under the "Zone2Val" operation
                    // name with the elapsed seconds.
                    await _state.AddOperationsPerformanceRecord(JsonConvert.SerializeObject(_statisticsObjectOfZone2ValForm), "Zone2Val", _statisticsObjectOfZone2ValForm.elapsedTime);


                    // Clears any cancel request that arrived after the cancellation check, so a
                    // waiting CancelRun stops polling.
                    _isCancelling_RunCommand = false;
                    // Fills the bar completely even if a step was skipped or capped.
                    ProgressBarProgress = ProgressBarMaximum;
                    CompleteRun("Finished Value-assigned Zone Map grid generation");
                }
            }
            catch (Exception ex)
            {
                // Any exception in the run, including a failed unit lookup or file operation, is
                // shown in a dialog, and CompleteRun puts the button and status back into their
                // idle state.
                RunOnUIThread(() => Helper.Dialog.showMessageBox(ParentWindow, ex.Message, "Error",
                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error));
                CompleteRun("An error cancelled run");
            }
        }


        /// <summary>
        /// Finds the catalogue entry whose unit.fullName equals the label and returns its unit
        /// shortName. For example, "Potassium (ppm)" gives "Potassium". A label with no match, such
        /// as the "Choose Units" placeholder, throws.
        /// </summary>
        public string DetermineUnitsFromSelectedZoneMap(string SelectedZoneMap)
        {
            foreach (ZoneUnitPrecisionColorType zupc in _allUnitDetails)
            {
                Units units = zupc.unit;
                if (units.fullName == SelectedZoneMap)
                {
                    return units.shortName;
                }
            }
            throw new Exception("Wasn't able to determine units from Selected zone map of '" + SelectedZoneMap + "'");
        }

        /// <summary>
        /// Finds the entry whose unit.fullName equals the label and returns its colour type's name.
        /// Every entry in the catalogue is Rainbow, and a label with no match throws.
        /// </summary>
        public string DetermineColorMapFromSelectedZoneMap(string SelectedZoneMap)
        {

            foreach (ZoneUnitPrecisionColorType zupc in _allUnitDetails)
            {
                if (zupc.unit.fullName == SelectedZoneMap)
                {
                    return zupc.colorType.ToString();
                }
            }
            throw new Exception("Wasn't able to Color Map from Selected zone map of '" + SelectedZoneMap + "'");
        }

        /// <summary>
        /// Clears the page, sets the working status and text, clears the auto-interpolation cancel
        /// flag and then calls CompleteRun. That resets the shared RunText and status line the same
        /// way a finished run does.
        /// </summary>
        private void ProcessAutoInterpolateCommand()
        {
            try
            {
                ResetPage();
                UpdateStatusMessage("Running Auto Interpolation of zones...");
                RunText = "Working";
                _isCancelling_AutoInterpolateCommand = false;

                CompleteRun("Finished Auto-Interpolation.");
            }
            catch (Exception ex)
            {
                // Errors are reported in a dialog that shows the exception message after a fixed
                // prefix, and the status then records the failure through CompleteRun.
                RunOnUIThread(() => Helper.Dialog.showMessageBox(ParentWindow, "Error-Z8582t3l2o2vlkHPDo8R " + ex.Message, "Error",
                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error));
                CompleteRun("Error with Auto-Interpolation.");
            }
        }
    }
}
