/*
 * Holds one field's invoicing figures as a read-mostly row for the farm invoicing grid. An empty
 * row is created first, and then SetField copies every value from a LivingReportField and stores
 * the editor that EditCommand will call. Filter recomputes IsVisible from search text, owner and
 * the hide-empty rule. IsVisible is the only value here that raises change notifications on its
 * own. Spring and fall figures are added together in the total properties.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Reports.LivingReports;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using DalbeZo;
using CropRecordsWPF;
using DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.LayerPrep;

namespace DalbeZo.Views.Admin.AdminInvoicing.AdminFarmInvoicing
{
    /// <summary>
    /// RaisePropertyChanged comes from ViewModelBase.
    /// </summary>
    public class AdminFarmInvoicing_FieldRow : ViewModelBase
    {
        Guid _farmID = Guid.Empty;
        public Guid FarmID => _farmID;

        string _farmName;
        public string FarmName => _farmName;

        Guid _fieldID = Guid.Empty;
        public Guid FieldID => _fieldID;

        private string _fieldName = string.Empty;

        public string FieldName => _fieldName;
        public string AcresUnit { get; set; } = string.Empty;
        List<string> _fieldOwners = new List<string>();
        public List<string> FieldOwners => _fieldOwners;

        bool _isActive;        
        public bool IsActive => _isActive;
        /// <summary>
        /// Display text for the active column.
        /// </summary>
        public string IsActiveText => _isActive ? "Yes" : "No";

        double _gpsArea = 0;
        public double GPSArea => _gpsArea;

        DateTime? _lastMapped;
        public DateTime? LastMapped => _lastMapped;

        protected double _springSwatMapArea = 0;
        public double SpringSwatMapArea => _springSwatMapArea;

        protected double _springNonBilledArea = 0;
        public double SpringNonBilledArea => _springNonBilledArea;

        protected double _springDemoArea = 0;
        public double SpringDemoArea => _springDemoArea;

        double _fallSwatMapArea = 0;
        public double FallSwatMapArea => _fallSwatMapArea;

        double _fallNonBilledArea = 0;
        public double FallNonBilledArea => _fallNonBilledArea;

        double _fallDemoArea = 0;
        public double FallDemoArea => _fallDemoArea;

        /// <summary>
        /// Spring plus fall billed area, for example 10 + 5 = 15. The two totals below are built
        /// the same way.
        /// </summary>
        public double NewSwatMapArea => _springSwatMapArea + _fallSwatMapArea;
        public double TotalNonBilledArea => _springNonBilledArea + _fallNonBilledArea;
        public double TotalDemoArea => _springDemoArea + _fallDemoArea;


        double _annualSwatArea = 0;
        public double AnnualSwatArea => _annualSwatArea;

        bool _hasAnnualAcres = false;
        public bool HasAnnualAcres => _hasAnnualAcres;

        double _scoutingAcres = 0;
        public double ScoutingAcres => _scoutingAcres;

        int _RXFilesMadeByBeldavio = 0;
        public int RXFilesMadeByBeldavio => _RXFilesMadeByBeldavio;

        int _RXFilesMadeByPartner = 0;
        public int RXFilesMadeByPartner => _RXFilesMadeByPartner;

        int _RXFilesTotal = 0;
        public int RXFilesTotal => _RXFilesTotal;

        string? _SoilTestPackage = null;
        public string? SoilTestPackage => _SoilTestPackage;

        bool _SoilTestCompleted = false;
        public bool SoilTestCompleted => _SoilTestCompleted;
        public double ElnoRexArea { get; set; } = 0;
        public double YppArea { get; set; } = 0;

        bool _isVisible = true;
        /// <summary>
        /// Raises a change so the grid can show or hide this row after Filter runs.
        /// </summary>
        public bool IsVisible { get => _isVisible; set { _isVisible = value; RaisePropertyChanged(nameof(IsVisible)); } }

        bool _hideEmpty = true;
        /// <summary>
        /// The setter only notifies on a real change. It also raises IsVisible, but visibility is
        /// only recomputed by Filter, which takes its own hideEmpty argument.
        /// </summary>
        public bool HideEmpty
        {
            get
            {
                return _hideEmpty;
            }
            set
            {
                if (_hideEmpty != value)
                {
                    _hideEmpty = value;
                    RaisePropertyChanged(nameof(HideEmpty));
                    RaisePropertyChanged(nameof(IsVisible));
                }
            }
        }

        public AdminFarmInvoicing_FieldRow()
        {

        }
        IAdminFarmInvoicingFieldEditor _fieldEditor;
        /// <summary>
        /// Copies every value from the report field. It raises no change notifications. Afterwards
        /// only AcresUnit, ElnoRexArea, YppArea and IsVisible can be changed from outside.
        /// </summary>
        public void SetField(LivingReportField fieldRow, IAdminFarmInvoicingFieldEditor fieldEditor)
        {
            _farmID = fieldRow.FarmID;
            _farmName = fieldRow.FarmName;
            _fieldID = fieldRow.FieldID;
            _fieldName = fieldRow.FieldName;
            AcresUnit = fieldRow.AcresUnit;
            // Keeps the same list instance as the report field, not a copy.
            _fieldOwners = fieldRow.FieldOwners;
            _isActive = fieldRow.IsActive;
            _gpsArea = fieldRow.GPSArea;
            _lastMapped = fieldRow.LastMapped;
            _springSwatMapArea = fieldRow.SpringSwatMapArea;
            _springNonBilledArea = fieldRow.SpringNonBilledArea;
            _springDemoArea = fieldRow.SpringDemoArea;
            _fallSwatMapArea = fieldRow.FallSwatMapArea;
            _fallNonBilledArea = fieldRow.FallNonBilledArea;
            _fallDemoArea = fieldRow.FallDemoArea;
            _annualSwatArea = fieldRow.AnnualSwatArea;
            _hasAnnualAcres = fieldRow.HasAnnualAcres;
            _scoutingAcres = fieldRow.ScoutingAcres;
            _RXFilesMadeByBeldavio = fieldRow.RXFilesMadeByBeldavio;
            _RXFilesMadeByPartner = fieldRow.RXFilesMadeByPartner;
            _RXFilesTotal = fieldRow.RXFilesTotal;
            _SoilTestPackage = fieldRow.SoilTestPackage;
            _SoilTestCompleted = fieldRow.SoilTestCompleted;
            ElnoRexArea = fieldRow.ElnoRexArea;
            YppArea = fieldRow.YppArea;
            // Without an editor, EditCommand does nothing.
            _fieldEditor = fieldEditor;
        }

        public void Filter(string searchtext, string ownertext, bool hideEmpty)
        {
            // Starts true, so when hideEmpty is false every row passes this part of the test.
            bool fromempty = true;

            if (hideEmpty == true)
            {
                // A row counts as non-empty if it is active with GPS area or has any non-zero
                // billed, demo, scouting, prescription, annual, ElnoRex or Ypp figure, or a
                // completed soil test. For example, an inactive field with GPS area 40 and all
                // else zero is hidden.
                fromempty = (_isActive && GPSArea != 0) || TotalDemoArea != 0 || TotalNonBilledArea != 0 || NewSwatMapArea != 0 || ScoutingAcres != 0 || RXFilesTotal != 0 || AnnualSwatArea != 0 || SoilTestCompleted || ElnoRexArea != 0 || YppArea != 0;
            }

            // A null search or owner skips that test. The owner must equal one list entry exactly,
            // since List.Contains compares whole strings.
            IsVisible = fromempty && (searchtext == null || StringSearch.LooseCompare(_fieldName, searchtext)) && (ownertext == null || _fieldOwners.Contains(ownertext));
        }
        public ICommand EditCommand
        {
            get
            {
                return new DelegateCommand(() => 
                { 
                    // Passes this row to the editor. The null check covers rows on which SetField
                    // was never called.
                    _fieldEditor?.EditField(this); 
                });  
            }
        }
    }
}
