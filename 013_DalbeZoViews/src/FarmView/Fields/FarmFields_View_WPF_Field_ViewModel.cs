/*
 * Holds display text for one row of a farm's field list, built from a field record, the farm's
 * area unit and the farm-field setting. UpdateData copies and formats each value, and the bound
 * string properties raise change notifications as they are set. It also stores the farm so that
 * Refresh can later reload the setting and rebuild the row. Zero numeric values are shown as blank
 * text, and the unit suffix is dropped when the field uses the farm's own unit. The raw acreage
 * numbers are kept beside their formatted strings.
 */
using CropRecordsClientDB;
using System;
using System.Linq;

namespace DalbeZo.Views.FarmView.Fields
{
    public class FarmFields_View_WPF_Field_ViewModel : ViewModelBase
    {
        /// <summary>
        /// This is the farm passed to the last UpdateData call, and Refresh reuses it, so Refresh
        /// depends on UpdateData having run first.
        /// </summary>
        Farm_Desktop _farm;

        public CropRecordsClientDB.FarmFieldSetting_Desktop FarmFieldSettingDesktop { get; set; }

        private bool _fieldBorderExists;

        /// <summary>
        /// The row's identity is the field, not the setting, so ID stays Guid.Empty until
        /// UpdateData sets FieldID.
        /// </summary>
        public override Guid ID => FieldID;

        public bool FieldBorderExists
        {
            get
            {
                return _fieldBorderExists;
            }
            set
            {
                _fieldBorderExists = value;
                RaisePropertyChanged("FieldBorderExists");
            }
        }

        public Guid FieldID { get; set; } = Guid.Empty;
        public Guid FarmFieldSettingID { get; set; } = Guid.Empty;



        #region Property String FieldName Property 
        private string _fieldName = "";
        public string FieldName
        {
            get
            {
                return _fieldName;
            }
            set
            {
                _fieldName = value;
                RaisePropertyChanged("FieldName");
            }
        }
        #endregion

        #region Property String LandLocation Property 
        private string _landLocation = "";
        public string LandLocation
        {
            get
            {
                return _landLocation;
            }
            set
            {
                _landLocation = value;
                RaisePropertyChanged("LandLocation");
            }
        }
        #endregion

        #region Property String AcresNominal Property 
        private string _acresNominal = "";
        public string AcresNominal
        {
            get
            {
                return _acresNominal;
            }
            set
            {
                _acresNominal = value;
                RaisePropertyChanged("AcresNominal");
            }
        }
        #endregion



        #region Property String AcresGPS Property 
        private string _acresGPS = "";
        public string AcresGPS
        {
            get
            {
                return _acresGPS;
            }
            set
            {
                _acresGPS = value;
                RaisePropertyChanged("AcresGPS");
            }
        }
        #endregion

        #region Property Bool Active Property 
        /// <summary>
        /// Active is set without a change notification, unlike Status, which holds the same flag as
        /// text.
        /// </summary>
        public bool Active { get; set; }
        #endregion

        #region Property String AcresUnitAbbrev Property 
        private string _acresUnitAbbrev = "ac";
        public string AcresUnitAbbrev
        {
            get
            {
                return _acresUnitAbbrev;
            }
            set
            {
                _acresUnitAbbrev = value;
                RaisePropertyChanged("AcresUnitAbbrev");
            }
        }
        #endregion

        #region Property String AcresUnit Property 
        private string _acresUnit = "acres";
        public string AcresUnit
        {
            get
            {
                return _acresUnit;
            }
            set
            {
                _acresUnit = value;
                RaisePropertyChanged("AcresUnit");
            }
        }
        #endregion

        #region Property long AcresNominalLong Property 
        /// <summary>
        /// The unformatted nominal acreage is kept beside the display string without notification,
        /// and it stays 0 when the field has none.
        /// </summary>
        public long AcresNominalLong { get; set; }
        #endregion

        #region Property double AcresGPSDouble Property 
        /// <summary>
        /// The raw GPS acreage is stored even when it is 0, although the display string is then
        /// blank.
        /// </summary>
        public double AcresGPSDouble { get; set; }
        #endregion

        #region Property String Status Property 
        private string _status = "";
        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
                RaisePropertyChanged("Status");
            }
        }
        #endregion

        #region Property String SoilSurveyPolygonID Property 
        private string _soilSurveyPolygonID = "";
        public string SoilSurveyPolygonID
        {
            get
            {
                return _soilSurveyPolygonID;
            }
            set
            {
                _soilSurveyPolygonID = value;
                RaisePropertyChanged("SoilSurveyPolygonID");
            }
        }
        #endregion

        #region Property String FileSyncDirectoryName Property 
        private string _fileSyncDirectoryName = "";
        public string FileSyncDirectoryName
        {
            get
            {
                return _fileSyncDirectoryName;
            }
            set
            {
                _fileSyncDirectoryName = value;
                RaisePropertyChanged("FileSyncDirectoryName");
            }
        }
        #endregion

        public FarmFields_View_WPF_Field_ViewModel()
        {
        }

        /// <summary>
        /// The farm, the field and the setting must all be non-null, because each one is
        /// dereferenced. FieldID is read from the setting, not from the field argument, so the two
        /// are expected to describe the same field.
        /// </summary>
        public void UpdateData(Farm_Desktop farm, Field field, FarmFieldSetting_Desktop farmFieldSettingDesktop)
        {
            _farm = farm;
            FieldID = farmFieldSettingDesktop.FieldID;

            FarmFieldSettingDesktop = farmFieldSettingDesktop;
            FarmFieldSettingID = farmFieldSettingDesktop.FarmFieldSettingID;
            FieldName = field.FieldName;
            LandLocation = field.LandLocation;
            AcresUnit = field.AcresUnit;
            // The match is exact and case-sensitive, so any unit other than "hectares", including
            // "Hectares" or null, gets "ac".
            if (field.AcresUnit == "hectares")
            {
                AcresUnitAbbrev = "ha";
            }
            else
            {
                AcresUnitAbbrev = "ac";
            }
            // When the field's unit matches the farm's unit, the suffix is blanked. For example, a
            // 12.5 hectare field shows "12.5 ha" on an acres farm but "12.5 " on a hectares farm,
            // keeping the trailing space from the concatenation.
            if (field.AcresUnit == farm.AcresUnit)
            {
                AcresUnitAbbrev = "";
            }

            AcresGPSDouble = field.AcresGPS;
            if (field.AcresGPS == 0)
            {
                AcresGPS = "";
            }
            else
            {
                // The "0.##" format keeps at most two decimals and drops trailing zeros, so 40.456
                // becomes "40.46" and 40.5 becomes "40.5" before the suffix is added.
                AcresGPS = field.AcresGPS.ToString("0.##") + " " + AcresUnitAbbrev;
            }
            AcresNominalLong = field.AcresNominal;
            if (field.AcresNominal == 0)
            {
                AcresNominal = "";
            }
            else
            {
                // No format string is applied here, so 160 shows as "160 ac".
                AcresNominal = field.AcresNominal + " " + AcresUnitAbbrev;
            }

            if (farmFieldSettingDesktop.Active)
            {
                Status = "Active";
            }
            else
            {
                Status = "Inactive";
            }
            Active = farmFieldSettingDesktop.Active;

            // A polygon ID of 0 is treated as absent and shown blank.
            if (field.SoilSurveyPolygonID == 0)
            {
                SoilSurveyPolygonID = "";
            }
            else
            {
                SoilSurveyPolygonID = field.SoilSurveyPolygonID.ToString();
            }
            FileSyncDirectoryName = field.FileSyncDirectoryName;
            // The border flag is true only if at least one region's type is exactly "Field
            // Border". FieldRegions() is queried again on every update.
            if(field.FieldRegions().Any(t=>t.FieldRegionType == "Field Border"))
            {
                FieldBorderExists = true;
            }
            else
            {
                FieldBorderExists = false;
            }
        }
        /// <summary>
        /// The setting's Field is captured before Reload, and the row is then rebuilt from that
        /// captured field together with the reloaded setting and the stored farm.
        /// </summary>
        public override void Refresh()
        {
            CropRecordsClientDB.Field p = FarmFieldSettingDesktop.Field;
            FarmFieldSettingDesktop.Reload();
            UpdateData(_farm, p, FarmFieldSettingDesktop);
        }
    }
}
