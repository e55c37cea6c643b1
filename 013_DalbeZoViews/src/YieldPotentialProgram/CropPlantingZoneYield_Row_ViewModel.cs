/*
 * Edits one zone-yield record through string properties that WPF can bind as text.
 * SetCropPlantingZoneYield binds the record and fills every backing field from it without saving.
 * After that, each numeric setter stores the typed text and raises its change notice. It then
 * parses the text as a double and, only when parsing succeeds and the number differs from the
 * record's value, writes it to the record and calls Save. YieldUnit goes through the same
 * compare-then-save step as plain text, while Zone is never written back. Until a record is bound,
 * setters only update what the view shows.
 */
using System;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram;
using CropRecordsWPF;
using System.Windows;

namespace DalbeZo.Views.YieldPotentialProgram
{
    public class CropPlantingZoneYield_Row_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(CropPlantingZoneYield_Row_View);
        }

        /// <summary>
        /// Changing Zone only updates the displayed text; the record's zone is never written from
        /// here.
        /// </summary>
        public string Zone
        {
            get { return _zone; }
            set
            {
                _zone = value;
                RaisePropertyChanged("Zone");
            }
        }

        /// <summary>
        /// Every numeric setter below follows this pattern. Text that fails double.TryParse under
        /// the current culture, including the empty string, stays on screen but leaves the record
        /// unchanged, with no error raised. The equality test skips Save when the parsed number
        /// matches: with a stored 40, typing "40" or "40.0" triggers no save, while "40.5" sets
        /// 40.5 and saves.
        /// </summary>
        public string YieldAverage
        {
            get { return _yieldAverage; }
            set
            {
                _yieldAverage = value;
                RaisePropertyChanged("YieldAverage");
                if (_cropPlantingZoneYield == null) { return; }
                double dbl = 0;
                if (!double.TryParse(_yieldAverage, out dbl)) { return; }
                if (_cropPlantingZoneYield.YieldAverage == dbl) { return; }
                _cropPlantingZoneYield.YieldAverage = dbl;
                _cropPlantingZoneYield.Save();
            }
        }

        public string YieldStdDev
        {
            get { return _yieldStdDev; }
            set
            {
                _yieldStdDev = value;
                RaisePropertyChanged("YieldStdDev");
                if (_cropPlantingZoneYield == null) { return; }
                double dbl = 0;
                if (!double.TryParse(_yieldStdDev, out dbl)) { return; }
                if (_cropPlantingZoneYield.YieldStdDev == dbl) { return; }
                _cropPlantingZoneYield.YieldStdDev = dbl;
                _cropPlantingZoneYield.Save();
            }
        }

        public string YieldMin
        {
            get { return _yieldMin; }
            set
            {
                _yieldMin = value;
                RaisePropertyChanged("YieldMin");
                if (_cropPlantingZoneYield == null) { return; }
                double dbl = 0;
                if (!double.TryParse(_yieldMin, out dbl)) { return; }
                if (_cropPlantingZoneYield.YieldMin == dbl) { return; }
                _cropPlantingZoneYield.YieldMin = dbl;
                _cropPlantingZoneYield.Save();
            }
        }

        public string YieldMax
        {
            get { return _yieldMax; }
            set
            {
                _yieldMax = value;
                RaisePropertyChanged("YieldMax");
                if (_cropPlantingZoneYield == null) { return; }
                double dbl = 0;
                if (!double.TryParse(_yieldMax, out dbl)) { return; }
                if (_cropPlantingZoneYield.YieldMax == dbl) { return; }
                _cropPlantingZoneYield.YieldMax = dbl;
                _cropPlantingZoneYield.Save();
            }
        }

        public string PercentOfFieldAverage
        {
            get { return _percentOfFieldAverage; }
            set
            {
                _percentOfFieldAverage = value;
                RaisePropertyChanged("PercentOfFieldAverage");
                if (_cropPlantingZoneYield == null) { return; }
                double dbl = 0;
                if (!double.TryParse(_percentOfFieldAverage, out dbl)) { return; }
                if (_cropPlantingZoneYield.PercentOfFieldAverage == dbl) { return; }
                _cropPlantingZoneYield.PercentOfFieldAverage = dbl;
                _cropPlantingZoneYield.Save();
            }
        }

        public string ZoneAcres
        {
            get { return _zoneAcres; }
            set
            {
                _zoneAcres = value;
                RaisePropertyChanged("ZoneAcres");
                if (_cropPlantingZoneYield == null) { return; }
                double dbl = 0;
                if (!double.TryParse(_zoneAcres, out dbl)) { return; }
                if (_cropPlantingZoneYield.ZoneAcres == dbl) { return; }
                _cropPlantingZoneYield.ZoneAcres = dbl;
                _cropPlantingZoneYield.Save();
            }
        }

        public string YieldGoal
        {
            get { return _yieldGoal; }
            set
            {
                _yieldGoal = value;
                RaisePropertyChanged("YieldGoal");
                if (_cropPlantingZoneYield == null) { return; }
                double dbl = 0;
                if (!double.TryParse(_yieldGoal, out dbl)) { return; }
                if (_cropPlantingZoneYield.YieldGoal == dbl) { return; }
                _cropPlantingZoneYield.YieldGoal = dbl;
                _cropPlantingZoneYield.Save();
            }
        }

        public string YieldUnit
        {
            get { return _yieldUnit; }
            set
            {
                _yieldUnit = value;
                RaisePropertyChanged("YieldUnit");
                if (_cropPlantingZoneYield == null) { return; }
                // Compared as plain text with no parsing, so any string, including the empty one,
                // is saved when it differs from the record's unit; the property read here returns
                // the value just stored.
                if (_cropPlantingZoneYield.YieldUnit == YieldUnit) { return; }
                _cropPlantingZoneYield.YieldUnit = YieldUnit;
                _cropPlantingZoneYield.Save();
            }
        }

        /// <summary>
        /// Must be called before edits can reach storage. It writes the backing fields directly
        /// instead of going through the setters, so loading never triggers Save, and then raises
        /// all nine notifications so bound controls refresh together. Calling it again rebinds the
        /// row to another record. The argument is dereferenced at once, so a null one throws here.
        /// </summary>
        public void SetCropPlantingZoneYield(CropRecordsApp app, ICropPlantingZoneYield cropPlantingZoneYield)
        {
            App = app;
            _cropPlantingZoneYield = cropPlantingZoneYield;

            _zone = _cropPlantingZoneYield.Zone;
            // The "0.###" format keeps at most three decimals and drops trailing zeros: 12.34567
            // shows as "12.346" and 40.0 as "40". The record keeps its full value until the user
            // edits the field.
            _yieldAverage = _cropPlantingZoneYield.YieldAverage.ToString("0.###");
            _yieldStdDev = _cropPlantingZoneYield.YieldStdDev.ToString("0.###");
            _yieldMin = _cropPlantingZoneYield.YieldMin.ToString("0.###");
            _yieldMax = _cropPlantingZoneYield.YieldMax.ToString("0.###");
            _percentOfFieldAverage = _cropPlantingZoneYield.PercentOfFieldAverage.ToString("0.###");
            _zoneAcres = _cropPlantingZoneYield.ZoneAcres.ToString("0.###");
            _yieldGoal = _cropPlantingZoneYield.YieldGoal.ToString("0.###");
            _yieldUnit = _cropPlantingZoneYield.YieldUnit;

            RaisePropertyChanged("Zone");
            RaisePropertyChanged("YieldAverage");
            RaisePropertyChanged("YieldStdDev");
            RaisePropertyChanged("YieldMin");
            RaisePropertyChanged("YieldMax");
            RaisePropertyChanged("PercentOfFieldAverage");
            RaisePropertyChanged("ZoneAcres");
            RaisePropertyChanged("YieldGoal");
            RaisePropertyChanged("YieldUnit");
        }

        /// <summary>
        /// Null until SetCropPlantingZoneYield runs; every setter checks it before touching
        /// storage.
        /// </summary>
        private ICropPlantingZoneYield _cropPlantingZoneYield;
        /// <summary>
        /// Text fields start empty, so bindings show blank cells before a record is bound.
        /// </summary>
        private string _zone = "";
        private string _yieldAverage = "";
        private string _yieldStdDev = "";
        private string _yieldMin = "";
        private string _yieldMax = "";
        private string _percentOfFieldAverage = "";
        private string _zoneAcres = "";
        private string _yieldGoal = "";
        private string _yieldUnit = "";
    }
}
