using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;
using System.Windows.Input;

namespace DalbeZo.Views.YieldPotentialProgram.FarmYPPOverview
{
    [SRDITransient]
    public class FarmYPPOverview_View_CropPlanting_ViewModel : ViewModelBase
    {
        private readonly CropPlantingYieldByZoneEditor_TabNavigator _cropPlantingYieldByZoneEditorTabNavigator;
        private readonly YieldPotentialProgramEditor_TabNavigator _yieldPotentialProgramEditorTabNavigator;
        private readonly ClientDeviceUser _clientDeviceUser;

        public string FieldName
        {
            get => _fieldName;
            set
            {
                _fieldName = value;
                OnPropertyChanged(nameof(FieldName));
            }
        }

        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        public string Crop
        {
            get => _crop;
            set
            {
                _crop = value;
                OnPropertyChanged(nameof(Crop));
            }
        }

        private double _cropPlantingAcres;
        private long _fieldAcresNominal;

        private YPPStatuses.StatusOptions _yieldStatus;

        public YPPStatuses.StatusOptions YieldStatus
        {
            get => _yieldStatus;
            set
            {
                _yieldStatus = value;
                OnPropertyChanged(nameof(YieldStatus));
            }
        }

        private Nullable<YPPStatuses.StatusOptions> _yppStatus;

        public Nullable<YPPStatuses.StatusOptions> YPPStatus
        {
            get => _yppStatus;
            set
            {
                _yppStatus = value;
                OnPropertyChanged(nameof(YPPStatus));
            }
        }
        private string _fieldName = "";
        private string _description = "";
        private string _crop = "";
        private Guid _cropPlantingID = Guid.Empty;
        private Guid _fieldID = Guid.Empty;
        private ICropPlanting _cropPlanting;

        public Guid CropPlantingID => _cropPlantingID;
        public Guid FieldID => _fieldID;

        // Need a display format for the Acres. If the field acres are the same as
        // the cropPlanting acres just show one number. if they are different then
        // show the actual acres for the field and the crop planting acres
        public string Acres
        {
            get
            {
                // Exact floating-point comparison: 80.0 against 80 shows "80", while 79.5 against
                // 80 shows "79.5 of 80".
                if (_cropPlantingAcres == _fieldAcresNominal)
                {
                    return $"{_fieldAcresNominal:0.##}";
                }
                else
                {
                    return $"{_cropPlantingAcres:0.##} of {_fieldAcresNominal:0.##}";
                }
            }
        }
        public ICropPlanting CropPlanting => _cropPlanting;

        public FarmYPPOverview_View_CropPlanting_ViewModel(
            ClientDeviceUser clientDeviceUser,
                    CropPlantingYieldByZoneEditor_TabNavigator cropPlantingYieldByZoneEditorTabNavigator,
                    YieldPotentialProgramEditor_TabNavigator yieldPotentialProgramEditorTabNavigator)
                {
                    _cropPlantingYieldByZoneEditorTabNavigator = cropPlantingYieldByZoneEditorTabNavigator;
                    _yieldPotentialProgramEditorTabNavigator = yieldPotentialProgramEditorTabNavigator;
                    _clientDeviceUser = clientDeviceUser;
            Crop = "";
        }
        /// <summary>
        /// Complete when every zone yield has all seven values nonzero, which includes the case of
        /// no zone yields. On the first zero value it returns Incomplete if no earlier zone passed, or
        /// Partial if one did.
        /// </summary>
        YPPStatuses.StatusOptions getYieldStatus(ICropPlanting croplanting)
        {

            var cropPlantingYields = croplanting.ICropPlantingZoneYieldsForTenZones();
            bool zoneYieldExists = false;
            // See if there is at least one crop planting Zone Yield and all
            // crop planting yields are valid to show a status of complete
            foreach ( var cpz in cropPlantingYields)
            {
                if (cpz.YieldAverage == 0 ||
                    cpz.YieldStdDev == 0 ||
                    cpz.YieldMin == 0 ||
                    cpz.YieldMax == 0 ||
                    cpz.PercentOfFieldAverage == 0 ||
                    cpz.ZoneAcres == 0 ||
                    cpz.YieldGoal == 0)
                {
                    return (zoneYieldExists) ? YPPStatuses.StatusOptions.Partial : YPPStatuses.StatusOptions.Incomplete;
                }
                else
                {
                    zoneYieldExists = true;
                }
            }

            return YPPStatuses.StatusOptions.Complete;
        }

        public void SetCropPlanting(CropRecordsApp app, ICropPlanting croplanting)
        {
            App = app;
            Description = croplanting.PlantingDescription;
            var field = croplanting.IField;
            FieldName = field.FieldName;

            _cropPlantingAcres = croplanting.Acres;
            _fieldAcresNominal = field.AcresNominal;
            _cropPlantingID = croplanting.CropPlantingID;
            _fieldID = croplanting.FieldID;

            // This Status is based on whether there are crop planting yields. The user does
            // not need to go to the yield by zone editor to have data. There may be crop planting yields
            // automatically when we display this planting from yield data generated from the
            // "add yields for fields" process.
            _yieldStatus = getYieldStatus(croplanting);
            // A null result is kept as no report status.
            _yppStatus = YPPStatuses.ParseStatus(croplanting.GetIYPPReport().ReportStatus);

            Crop = !string.IsNullOrEmpty(Description)
                ? croplanting.CropsAndVarietiesPlantedString() + " - " + Description
                : croplanting.CropsAndVarietiesPlantedString();

            // Unsaved plantings show an empty crop; saved ones with no crop text show a
            // placeholder.
            if (croplanting.ExistsInDatabase)
            {
                if (Crop == "")
                {
                    Crop = "{Missing Crop}";
                }
            }
            else
            {
                Crop = "";
            }
            // Acres is derived from two fields that have no setters, so it is refreshed here by
            // hand.
            RaisePropertyChanged(nameof(Acres));       // ensure UI refresh

            // The commands use this planting, so they act on whichever was last set.
            _cropPlanting = croplanting;
        }

        public ICommand YieldCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    await _cropPlantingYieldByZoneEditorTabNavigator.DisplayCropPlantingYieldByZoneEditor(TabbedView, _cropPlanting);
                });
            }
        }

        public ICommand YPPCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // This row is passed along so the editor can refer back to it.
                    await _yieldPotentialProgramEditorTabNavigator.DisplayYieldPotentialProgramEditor(TabbedView, _cropPlanting, this);
                });
            }
        }
    }
}
