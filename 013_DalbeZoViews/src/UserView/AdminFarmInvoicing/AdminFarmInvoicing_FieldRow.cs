/*
 * Holds one field's invoicing figures as a read-only row in a farm invoicing grid, together with
 * the row's visibility. SetField fills every figure from a report field and stores the editor that
 * EditCommand hands the row to. Until SetField runs, areas and counts are zero, names are empty or
 * null, and editing does nothing. Filter recomputes IsVisible from a search text, an owner and an
 * empty-row switch, and the change notice lets bound rows hide or show. Only IsVisible and
 * HideEmpty raise change notice, so refreshing the figures through SetField raises none.
 */
using System.Windows.Input;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.LayerPrep;


namespace DalbeZo.Views.UserView.AdminFarmInvoicing
{
    public class AdminFarmInvoicing_FieldRow : ViewModelBase
    {
        #region Data fields

        /// <summary>
        /// Null until SetField runs, and EditCommand does nothing while it is null.
        /// </summary>
        private IAdminFarmInvoicingFieldEditor _fieldEditor;

        Guid _farmID = Guid.Empty;
        string _farmName;
        Guid _fieldID = Guid.Empty;
        string _fieldName = string.Empty;
        List<string> _fieldOwners = new List<string>();
        bool _isActive;

        double _gpsArea;
        DateTime? _lastMapped;
        public string AcresUnit { get; set; } = string.Empty;

        // Estimated Acres
        double _springSwatMapArea;
        double _springNonBilledArea;
        double _springDemoArea;
        double _fallSwatMapArea;
        double _fallNonBilledArea;
        double _fallDemoArea;
        double _annualSwatArea;
        bool _hasAnnualAcres;

        // FULL Service
        double _scoutingAcres;
        int _RXFilesMadeByBeldavio;
        int _RXFilesMadeByPartner;
        int _RXFilesTotal;

        string _SoilTestPackage;
        bool _SoilTestCompleted;
        #endregion

        #region Display properties
        private bool _isVisible = true;
        private bool _hideEmpty = true;

        public Guid FarmID => _farmID;
        public string FarmName => _farmName;

        public Guid FieldID => _fieldID;
        public String FieldName => _fieldName;
        public List<String> FieldOwners => _fieldOwners;

        public bool IsActive => _isActive;
        public string IsActiveText => $"{(_isActive ? "Yes" : "No")}";

        public Double GPSArea => _gpsArea;
        public DateTime? LastMapped => _lastMapped;

        public Double SpringSwatMapArea => _springSwatMapArea;
        public Double SpringNonBilledArea => _springNonBilledArea;
        public Double SpringDemoArea => _springDemoArea;
        public Double FallSwatMapArea => _fallSwatMapArea;
        public Double FallNonBilledArea => _fallNonBilledArea;
        public Double FallDemoArea => _fallDemoArea;
        /// <summary>
        /// Billed new mapping for both seasons: spring 40 plus fall 25 gives 65. The non-billed and
        /// demo totals below sum their two seasons the same way.
        /// </summary>
        public Double NewSwatMapArea => _springSwatMapArea + _fallSwatMapArea;
        public Double TotalNonBilledArea => _springNonBilledArea + _fallNonBilledArea;
        public Double TotalDemoArea => _springDemoArea + _fallDemoArea;

        public Double AnnualSwatArea => _annualSwatArea;

        public bool HasAnnualAcres => _hasAnnualAcres;

        public Double ScoutingAcres => _scoutingAcres;
        public int RXFilesMadeByBeldavio => _RXFilesMadeByBeldavio;
        public int RXFilesMadeByPartner => _RXFilesMadeByPartner;

        public int RXFilesTotal => _RXFilesTotal;

        public String SoilTestPackage => _SoilTestPackage;
        public bool SoilTestCompleted => _SoilTestCompleted;

        public Double ElnoRexArea { get; set; }
        public Double YppArea { get; set; }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;
                RaisePropertyChanged("IsVisible");
            }
        }

        /// <summary>
        /// The setter acts only on a real change and also raises IsVisible. It does not recompute
        /// IsVisible, which only Filter does.
        /// </summary>
        public bool HideEmpty
        {
            get => _hideEmpty;
            set
            {
                if (_hideEmpty != value)
                {
                    _hideEmpty = value;
                    RaisePropertyChanged("HideEmpty");
                    RaisePropertyChanged("IsVisible");
                }
            }
        }
        #endregion Display properties



        public AdminFarmInvoicing_FieldRow()
        {
        }

        /// <summary>
        /// Copies each value in turn. The owners list is assigned by reference rather than copied,
        /// so Filter's owner match checks the report field's own list.
        /// </summary>
        public void SetField(CropRecordsPCL.Models.Reports.LivingReports.LivingReportField fieldRow, IAdminFarmInvoicingFieldEditor fieldEditor)
        {
            _farmID = fieldRow.FarmID;
            _farmName = fieldRow.FarmName;

            _fieldID = fieldRow.FieldID;
            _fieldName = fieldRow.FieldName;
            AcresUnit = fieldRow.AcresUnit;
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
            _fieldEditor = fieldEditor;
        }

        /// <summary>
        /// A null search or owner text skips that test. The hideEmpty argument is used directly,
        /// and the HideEmpty property is neither read nor changed here.
        /// </summary>
        public void Filter(string searchtext, string ownertext, bool hideEmpty)
        {
            bool hasdatatoshow = true;

            // Because && binds tighter than ||, GPS area counts only for active fields. An
            // inactive field with 40 GPS acres and every other figure zero is hidden. Any non-zero
            // demo, non-billed, new map, scouting, RX file, annual, ElnoRexArea or YppArea figure,
            // or a completed soil test, keeps the row.
            if (hideEmpty)
                hasdatatoshow = _isActive && GPSArea != 0
                                      ||
                                      TotalDemoArea != 0 || TotalNonBilledArea != 0 || NewSwatMapArea != 0
                                      || ScoutingAcres != 0 || RXFilesTotal != 0 || AnnualSwatArea != 0 || SoilTestCompleted
                                      || ElnoRexArea != 0 || YppArea != 0;

            // dont bother evaluating the filters if it has nothing to show and we dont want to see empty fields
            IsVisible = (!hideEmpty || hasdatatoshow)
                          && (searchtext == null || CropRecordsPCL.Helper.StringSearch.LooseCompare(_fieldName, searchtext))
                          && (ownertext == null || _fieldOwners.Contains(ownertext));
        }



        #region Commands actions

        /// <summary>
        /// Each read builds a new command that passes this row to the editor stored by SetField.
        /// </summary>
        public ICommand EditCommand => new DelegateCommand(() =>
        {
            _fieldEditor?.EditField(this);
        });

        #endregion Commands actions
    }
}
