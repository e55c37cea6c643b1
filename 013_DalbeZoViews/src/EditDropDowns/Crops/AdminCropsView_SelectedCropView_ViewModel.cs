/*
 * Backs the admin editor for one crop. It mirrors the crop's fields into bindable properties, and
 * most edits are written straight back to the Crop record. It keeps four child lists in step with
 * the local database: development stages, varieties, insects and diseases. These are filled by the
 * Load methods and then patched by the CREventSource handlers. Copy and paste of child names goes
 * through the static lists on CopyPaste_Manager, so the clipboard is shared across crop views. AI
 * model assignments are read, added, deleted and bulk-updated through _serverConnection. A caller
 * constructs the view model, calls SetApp with the crop, and then calls SubscribeEvents so the
 * lists follow later database changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsClientDB;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.EditDropDowns.Crops;

/// <summary>
/// Every child list is a BindingList created once in the constructor. This class never reassigns
/// one; it clears and refills them in place, so views bound to them keep the same list instance.
/// </summary>
[SRDITransient]
public class AdminCropsView_SelectedCropView_ViewModel : ViewModelBase
{
    /// <summary>
    /// Supplies the user database read in SetApp and the IsAdministrator flag that gates
    /// DeleteDefaultModelCommand.
    /// </summary>
    private ClientDeviceUser clientDeviceUser;
    /// <summary>
    /// Used only to resolve a fresh DefaultAIModels row view model for each assignment loaded in
    /// LoadDefaultAIModels.
    /// </summary>
    private readonly IServiceProvider _serviceProvider;
    /// <summary>
    /// The server connection that every AI model request in this class goes through: add, delete,
    /// list, count and bulk update.
    /// </summary>
    private readonly MELLAREXServerConnection _serverConnection;
    /// <summary>
    /// Together with _textShapeKey and _checkbxIsCropType, this holds the form values sent with a
    /// new AI model assignment. AddElnoRexAIModelCommand resets them after each add.
    /// </summary>
    private string _textDetectionType;
    private string _selectedAIModel;
    /// <summary>
    /// The model path whose crop assignments a bulk update will replace. ShowUpdateCommand sets it
    /// from the clicked row.
    /// </summary>
    private string _selectedAIModeltoUpdate;
    /// <summary>
    /// The replacement path for a bulk update. It must share its fourth dash-separated segment with
    /// _selectedAIModeltoUpdate.
    /// </summary>
    private string _selectedUpdateAIModel;
    private bool _checkbxIsCropType;
    private string _textShapeKey;
    private string _testProperty;
    private Brush changeBackGround;
    private string country;
    private string cropGroup;
    private string cropName;
    private bool cropVisible;
    /// <summary>
    /// Stays null until SetApp runs. The event handlers test it so that events arriving before
    /// SetApp are ignored.
    /// </summary>
    private DBInfo dbinfo;
    private bool hasNoVariety;
    private bool isActiveRow;
    private string plantGroup;
    private string plantStands;
    private bool plantStandsValid;
    private string plantStandUnit;
    private string prescriptionShortName;
    /// <summary>
    /// A public field, not a property, so assigning it raises no change notification. SetApp sets
    /// it to Guid.Empty when no crop is given.
    /// </summary>
    public Guid SelectedCropID;
    private string vrShortName;
    private bool _updateIsVisible;
    private bool _warningIsVisible;
    /// <summary>
    /// Shows how many crop AI model records use SelectedAIModeltoUpdate, so the user sees the reach
    /// of a bulk update before running it.
    /// </summary>
    private int _updateCount;

    /// <summary>
    /// Text fields start empty rather than null. hasNoVariety starts true, which leaves
    /// AddCropNoVarietyCommand inert until LoadHasNoVariety runs. plantStandsValid starts true, so
    /// no invalid state is shown before any crop is loaded.
    /// </summary>
    public AdminCropsView_SelectedCropView_ViewModel(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider, MELLAREXServerConnection serverConnection)
    {
        this.clientDeviceUser = clientDeviceUser;
        _serviceProvider = serviceProvider;
        _serverConnection = serverConnection;
        _textDetectionType = string.Empty;
        _selectedAIModel = string.Empty;
        _selectedAIModeltoUpdate = string.Empty;
        _selectedUpdateAIModel = string.Empty;
        _textShapeKey = string.Empty;
        _testProperty = string.Empty;
        country = "";
        cropGroup = "";
        cropName = "";
        hasNoVariety = true;
        plantGroup = "";
        plantStands = "";
        plantStandsValid = true;
        prescriptionShortName = "";
        SelectedCropID = Guid.Empty;
        vrShortName = "";
        // A fixed set of four unit choices for the plant stand unit selector. PlantStandUnit is
        // not checked against this list.
        PlantStandUnits = new BindingList<string>
        {
            "plants/ft2",
            "plants/acre",
            "plants/m2",
            "plants/hectare"
        };
        CropGroups = new BindingList<UnLinkedComboBoxTextViewModel>();
        PlantGroups = new BindingList<UnLinkedComboBoxTextViewModel>();
        CropDevelopmentStages = new BindingList<AdminCropsView_SelectedCropView_CropStage_ViewModel>();
        CropVarieties = new BindingList<AdminCropsView_SelectedCropView_CropVariety_ViewModel>();
        CropInsects = new BindingList<AdminCropsView_SelectedCropView_CropInsect_ViewModel>();
        CropDiseases = new BindingList<AdminCropsView_SelectedCropView_CropDisease_ViewModel>();
        DefaultAIModels = new BindingList<AdminCropsView_SelectedCropView_DefaultAIModels_ViewModel>();
        ElnoRexAIModels = new BindingList<ElnoRexAIModel>();
        ElnoRexAIModelPaths = new BindingList<string>();
    }

    public BindingList<string> PlantStandUnits { get; set; }

    public Crop SelectedCrop { get; private set; }

    /// <summary>
    /// Row highlight state. Setting it also swaps ChangeBackGround, so bindings only need to watch
    /// one brush.
    /// </summary>
    public bool IsActiveRow
    {
        get
        {
            return isActiveRow;
        }
        set
        {
            isActiveRow = value;
            OnPropertyChanged("IsActiveRow");
            if (isActiveRow)
            {
                // True gives a LightSkyBlue background; false gives Transparent. Each set raises
                // two change notifications, one for IsActiveRow and one for ChangeBackGround.
                ChangeBackGround = Brushes.LightSkyBlue;
            }
            else
            {
                ChangeBackGround = Brushes.Transparent;
            }
        }
    }

    public Brush ChangeBackGround
    {
        get
        {
            return changeBackGround;
        }
        set
        {
            changeBackGround = value;
            OnPropertyChanged("ChangeBackGround");
        }
    }

    /// <summary>
    /// SelectedCrop must be set before this setter runs. It reloads the record and saves only when
    /// the stored CropName differs from the new value, so setting the same name twice writes once.
    /// </summary>
    public string CropName
    {
        get
        {
            return cropName;
        }
        set
        {
            cropName = value;
            RaisePropertyChanged("CropName");
            // The reload comes before the comparison, so the check is made against the record's
            // current state and not an earlier in-memory copy.
            SelectedCrop.Reload();
            if (SelectedCrop.CropName != cropName)
            {
                SelectedCrop.CropName = cropName;
                SelectedCrop.Save();
            }
        }
    }

    /// <summary>
    /// Same reload, compare and save pattern as CropName, applied to the crop's VRShortName.
    /// </summary>
    public string VRShortName
    {
        get
        {
            return vrShortName;
        }
        set
        {
            vrShortName = value;
            RaisePropertyChanged("VRShortName");
            SelectedCrop.Reload();
            if (SelectedCrop.VRShortName != vrShortName)
            {
                SelectedCrop.VRShortName = vrShortName;
                SelectedCrop.Save();
            }
        }
    }

    /// <summary>
    /// Display only: the setter only raises a notification. LoadData sets it to false when no crop
    /// is selected and true otherwise.
    /// </summary>
    public bool CropVisible
    {
        get
        {
            return cropVisible;
        }
        set
        {
            cropVisible = value;
            RaisePropertyChanged("CropVisible");
        }
    }

    /// <summary>
    /// Writes through to the crop like CropName. ChooseCropGroupCommand also lands here, so
    /// choosing from the drop-down saves the crop.
    /// </summary>
    public string CropGroup
    {
        get
        {
            return cropGroup;
        }
        set
        {
            cropGroup = value;
            RaisePropertyChanged("CropGroup");
            SelectedCrop.Reload();
            if (SelectedCrop.CropGroup != cropGroup)
            {
                SelectedCrop.CropGroup = cropGroup;
                SelectedCrop.Save();
            }
        }
    }

    /// <summary>
    /// Writes through to the crop in the same way. ChoosePlantGroupCommand sets it from the
    /// drop-down.
    /// </summary>
    public string PlantGroup
    {
        get
        {
            return plantGroup;
        }
        set
        {
            plantGroup = value;
            RaisePropertyChanged("PlantGroup");
            SelectedCrop.Reload();
            if (SelectedCrop.PlantGroup != plantGroup)
            {
                SelectedCrop.PlantGroup = plantGroup;
                SelectedCrop.Save();
            }
        }
    }

    /// <summary>
    /// Display only: LoadData fills it from the crop, and the setter never saves it back.
    /// </summary>
    public string Country
    {
        get
        {
            return country;
        }
        set
        {
            country = value;
            RaisePropertyChanged("Country");
        }
    }

    /// <summary>
    /// The bound name differs from the stored one. This value is compared with and saved to the
    /// crop's VRPrescFileShortName.
    /// </summary>
    public string PrescriptionShortName
    {
        get
        {
            return prescriptionShortName;
        }
        set
        {
            prescriptionShortName = value;
            RaisePropertyChanged("PrescriptionShortName");
            SelectedCrop.Reload();
            if (SelectedCrop.VRPrescFileShortName != prescriptionShortName)
            {
                SelectedCrop.VRPrescFileShortName = prescriptionShortName;
                SelectedCrop.Save();
            }
        }
    }

    /// <summary>
    /// Unlike the other write-through setters, this one checks SelectedCrop for null first. Without
    /// a crop it only stores the value and raises the notification.
    /// </summary>
    public string PlantStandUnit
    {
        get
        {
            return plantStandUnit;
        }
        set
        {
            plantStandUnit = value;
            if (SelectedCrop != null)
            {
                SelectedCrop.Reload();
                // The notification is raised only after the save, so listeners see a value that is
                // already stored.
                if (SelectedCrop.PlantStandUnit != plantStandUnit)
                {
                    SelectedCrop.PlantStandUnit = plantStandUnit;
                    SelectedCrop.Save();
                }
            }
            RaisePropertyChanged("PlantStandUnit");
        }
    }

    public bool PlantStandsValid
    {
        get
        {
            return plantStandsValid;
        }
        set
        {
            plantStandsValid = value;
            RaisePropertyChanged("PlantStandsValid");
        }
    }

    /// <summary>
    /// The raw text is always kept and shown, even when it is invalid. Only valid text reaches the
    /// crop, and it is saved in the normalised form that GetNewCropTargetPlantStandsString produces
    /// rather than as typed.
    /// </summary>
    public string PlantStands
    {
        get
        {
            return plantStands;
        }
        set
        {
            plantStands = value;
            // Validation runs before any database work. An invalid string leaves the stored
            // PlantStands untouched and only turns PlantStandsValid off.
            bool plantStandsAreValid = CropRecordsClientDB.Crop_Manager.ValidateTargetPlantStandString(plantStands);
            if (plantStandsAreValid && SelectedCrop != null)
            {
                SelectedCrop.Reload();
                // The comparison uses the normalised string, so text that differs only in ways the
                // normalisation removes triggers no save.
                string newCropTargetPlantStandsString = CropRecordsClientDB.Crop_Manager.GetNewCropTargetPlantStandsString(plantStands);
                if (SelectedCrop.PlantStands != newCropTargetPlantStandsString)
                {
                    SelectedCrop.PlantStands = newCropTargetPlantStandsString;
                    SelectedCrop.Save();
                }
            }
            // PlantStandsValid is set even when no crop is selected, so the validity indicator
            // tracks the text on its own.
            PlantStandsValid = plantStandsAreValid;
            RaisePropertyChanged("PlantStands");
        }
    }

    /// <summary>
    /// True when at least one loaded variety is flagged IsNoVariety. LoadHasNoVariety recomputes it
    /// after loads and after every variety event.
    /// </summary>
    public bool HasNoVariety
    {
        get
        {
            return hasNoVariety;
        }
        set
        {
            hasNoVariety = value;
            RaisePropertyChanged("HasNoVariety");
        }
    }

    public BindingList<UnLinkedComboBoxTextViewModel> CropGroups { get; set; }

    public BindingList<UnLinkedComboBoxTextViewModel> PlantGroups { get; set; }

    public BindingList<AdminCropsView_SelectedCropView_CropStage_ViewModel> CropDevelopmentStages { get; set; }

    public BindingList<AdminCropsView_SelectedCropView_CropVariety_ViewModel> CropVarieties { get; set; }

    public BindingList<AdminCropsView_SelectedCropView_CropInsect_ViewModel> CropInsects { get; set; }

    public BindingList<AdminCropsView_SelectedCropView_CropDisease_ViewModel> CropDiseases { get; set; }

    public BindingList<AdminCropsView_SelectedCropView_DefaultAIModels_ViewModel> DefaultAIModels { get; set; }

    /// <summary>
    /// Active models returned by the server, rebuilt on each LoadDetectionTypesAndElnoRexAIModels
    /// call.
    /// </summary>
    public BindingList<ElnoRexAIModel> ElnoRexAIModels { get; set; }

    public BindingList<string> ElnoRexAIModelPaths { get; set; }

    /// <summary>
    /// The model path chosen in the add form. AddElnoRexAIModelCommand sets it to null after use,
    /// which makes the next click do nothing until a path is picked again.
    /// </summary>
    public string SelectedAIModel
    {
        get
        {
            return _selectedAIModel;
        }
        set
        {
            _selectedAIModel = value;
            RaisePropertyChanged("SelectedAIModel");
        }
    }

    public string SelectedAIModeltoUpdate
    {
        get
        {
            return _selectedAIModeltoUpdate;
        }
        set
        {
            _selectedAIModeltoUpdate = value;
            RaisePropertyChanged("SelectedAIModeltoUpdate");
        }
    }

    public string SelectedUpdateAIModel
    {
        get
        {
            return _selectedUpdateAIModel;
        }
        set
        {
            _selectedUpdateAIModel = value;
            RaisePropertyChanged("SelectedUpdateAIModel");
        }
    }

    /// <summary>
    /// The lower-case names of this property and the next two are the binding names.
    /// AddElnoRexAIModelCommand copies them into the new assignment and then clears them.
    /// </summary>
    public string textDetectionType
    {
        get
        {
            return _textDetectionType;
        }
        set
        {
            _textDetectionType = value;
            RaisePropertyChanged("textDetectionType");
        }
    }

    public string textShapeKey
    {
        get
        {
            return _textShapeKey;
        }
        set
        {
            _textShapeKey = value;
            RaisePropertyChanged("textShapeKey");
        }
    }

    public bool checkbxIsCropType
    {
        get
        {
            return _checkbxIsCropType;
        }
        set
        {
            _checkbxIsCropType = value;
            RaisePropertyChanged("checkbxIsCropType");
        }
    }

    /// <summary>
    /// Each read of a command property builds a new command object, so bindings receive a fresh
    /// instance each time the getter runs.
    /// </summary>
    public ICommand AddCropStageCommand
    {
        get
        {
            return new DelegateCommand(async delegate
            {
                // The command only saves a new stage for the crop. Rows enter
                // CropDevelopmentStages through LoadCropStages or the Create branch of
                // On_CropDevelopmentStage_Event.
                CropDevelopmentStage cropDevelopmentStage = new CropDevelopmentStage(dbinfo);
                cropDevelopmentStage.CropID = SelectedCrop.CropID;
                cropDevelopmentStage.Save();
            });
        }
    }

    /// <summary>
    /// Copies every stage name, in list order, to the shared clipboard, replacing any stage names
    /// copied before.
    /// </summary>
    public ICommand CopyAllCropStagesCommand
    {
        get
        {
            return new DelegateCommand(async delegate
            {
                List<string> cropDevelopmentStages = new List<string>();
                foreach (AdminCropsView_SelectedCropView_CropStage_ViewModel cropDevelopmentStage in CropDevelopmentStages)
                {
                    cropDevelopmentStages.Add(cropDevelopmentStage.CropDevelopmentStageName);
                }
                // An empty copy stores null instead of an empty list. PasteCropStagesCommand then
                // skips, so copying nothing clears the stage clipboard.
                CopyPaste_Manager.CropDevelopmentStages = ((cropDevelopmentStages.Count() <= 0) ? null : cropDevelopmentStages);
            });
        }
    }

    /// <summary>
    /// Same as CopyAllCropStagesCommand, but keeps only rows with IsSelected set. With no selection
    /// the clipboard becomes null.
    /// </summary>
    public ICommand CopySelectedCropStagesCommand
    {
        get
        {
            return new DelegateCommand(async delegate
            {
                List<string> cropDevelopmentStages = new List<string>();
                foreach (AdminCropsView_SelectedCropView_CropStage_ViewModel cropDevelopmentStage in CropDevelopmentStages)
                {
                    if (cropDevelopmentStage.IsSelected)
                    {
                        cropDevelopmentStages.Add(cropDevelopmentStage.CropDevelopmentStageName);
                    }
                }
                CopyPaste_Manager.CropDevelopmentStages = ((cropDevelopmentStages.Count() <= 0) ? null : cropDevelopmentStages);
            });
        }
    }

    /// <summary>
    /// Creates a stage for each clipboard name this crop does not already show. Names can come from
    /// any crop, because CopyPaste_Manager is static.
    /// </summary>
    public ICommand PasteCropStagesCommand
    {
        get
        {
            return new DelegateCommand(async delegate
            {
                if (CopyPaste_Manager.CropDevelopmentStages != null)
                {
                    foreach (string stageName in CopyPaste_Manager.CropDevelopmentStages)
                    {
                        // The name check uses ordinal string equality against the rows currently
                        // loaded. If "Flowering" exists, a copied "Flowering" is skipped, but
                        // "flowering" would still be created.
                        if (!CropDevelopmentStages.Any((AdminCropsView_SelectedCropView_CropStage_ViewModel t) => t.CropDevelopmentStageName == stageName))
                        {
                            CropDevelopmentStage newCropDevelopmentStage = new CropDevelopmentStage(dbinfo);
                            newCropDevelopmentStage.CropID = SelectedCrop.CropID;
                            newCropDevelopmentStage.DevelopmentStage = stageName;
                            newCropDevelopmentStage.Save();
                        }
                    }
                }
            });
        }
    }

    /// <summary>
    /// Moves every selected stage up one place, working from the top of the list downwards.
    /// </summary>
    public ICommand CropStagesUpCommand
    {
        get
        {
            return new DelegateCommand(async delegate
            {
                // The selected stages are gathered first and moved afterwards, so the moves do not
                // disturb the loop over the bound list.
                List<CropDevelopmentStage> list = new List<CropDevelopmentStage>();
                foreach (AdminCropsView_SelectedCropView_CropStage_ViewModel cropDevelopmentStage in CropDevelopmentStages)
                {
                    if (cropDevelopmentStage.IsSelected)
                    {
                        list.Add(cropDevelopmentStage.SelectedCropDevelopmentStage);
                    }
                }
                foreach (CropDevelopmentStage item in list)
                {
                    CropDevelopmentStage_Manager.MoveUp(item);
                }
                // Every row is reloaded, not only the moved ones, so each row picks up whatever
                // sort order the moves stored before the list is re-sorted.
                foreach (AdminCropsView_SelectedCropView_CropStage_ViewModel cropDevelopmentStage2 in CropDevelopmentStages)
                {
                    cropDevelopmentStage2.SelectedCropDevelopmentStage.Reload();
                }
                // Re-sorts the bound list in place after the reload, so the view shows the new
                // order without a full LoadCropStages.
                BindingListHelper.Sort(CropDevelopmentStages);
            });
        }
    }

    /// <summary>
    /// Mirror of CropStagesUpCommand: it moves selected stages down one place, then reloads and
    /// re-sorts every row.
    /// </summary>
    public ICommand CropStagesDownCommand
    {
        get
        {
            return new DelegateCommand(async delegate
            {
                List<CropDevelopmentStage> list = new List<CropDevelopmentStage>();
                foreach (AdminCropsView_SelectedCropView_CropStage_ViewModel cropDevelopmentStage in CropDevelopmentStages)
                {
                    if (cropDevelopmentStage.IsSelected)
                    {
                        // Inserting at the front reverses the selection, so the stage lowest in
                        // the list is moved down first, the opposite of the up command's order.
                        list.Insert(0, cropDevelopmentStage.SelectedCropDevelopmentStage);
                    }
                }
                foreach (CropDevelopmentStage item in list)
                {
                    CropDevelopmentStage_Manager.MoveDown(item);
                }
                foreach (AdminCropsView_SelectedCropView_CropStage_ViewModel cropDevelopmentStage2 in CropDevelopmentStages)
                {
                    cropDevelopmentStage2.SelectedCropDevelopmentStage.Reload();
                }
                BindingListHelper.Sort(CropDevelopmentStages);
            });
        }
    }

    /// <summary>
    /// Saves a variety with the placeholder description "New Crop Variety". The row appears through
    /// the variety event handler or a reload.
    /// </summary>
    public ICommand AddCropVarietyCommand
    {
        get
        {
            return new DelegateCommand(async delegate
            {
                CropVariety cropVariety = new CropVariety(dbinfo);
                cropVariety.CropID = SelectedCrop.CropID;
                cropVariety.Description = "New Crop Variety";
                cropVariety.Save();
            });
        }
    }

    /// <summary>
    /// Adds the crop's blank variety, saved with no description. It does so only when HasNoVariety
    /// is false, so repeated clicks do not create a second one while the flag is current.
    /// </summary>
    public ICommand AddCropNoVarietyCommand
    {
        get
        {
            return new DelegateCommand(async delegate
            {
                if (!HasNoVariety)
                {
                    CropVariety cropVariety = new CropVariety(dbinfo);
                    cropVariety.CropID = SelectedCrop.CropID;
                    cropVariety.Save();
                }
            });
        }
    }

    /// <summary>
    /// Copies all variety names to the shared clipboard. An empty list becomes null, as with
    /// stages.
    /// </summary>
    public ICommand CopyAllCropVarietiesCommand
    {
        get
        {
            return new DelegateCommand(async delegate
            {
                List<string> cropVarieties = new List<string>();
                foreach (AdminCropsView_SelectedCropView_CropVariety_ViewModel cropVariety in CropVarieties)
                {
                    cropVarieties.Add(cropVariety.CropVarietyName);
                }
                CopyPaste_Manager.CropVarieties = ((cropVarieties.Count() <= 0) ? null : cropVarieties);
            });
        }
    }

    /// <summary>
    /// Copies only selected variety names. With no selection the variety clipboard becomes null.
    /// </summary>
    public ICommand CopySelectedCropVarietiesCommand
    {
        get
        {
            return new DelegateCommand(async delegate
            {
                List<string> cropVarieties = new List<string>();
                foreach (AdminCropsView_SelectedCropView_CropVariety_ViewModel cropVariety in CropVarieties)
                {
                    if (cropVariety.IsSelected)
                    {
                        cropVarieties.Add(cropVariety.CropVarietyName);
                    }
                }
                CopyPaste_Manager.CropVarieties = ((cropVarieties.Count() <= 0) ? null : cropVarieties);
            });
        }
    }

    /// <summary>
    /// Creates a variety for each clipboard name that is not already present, checked by exact name
    /// match. The pasted name becomes the new variety's Description.
    /// </summary>
    public ICommand PasteCropVarietiesCommand
    {
        get
        {
            return new DelegateCommand(async delegate
            {
                if (CopyPaste_Manager.CropVarieties != null)
                {
                    foreach (string varietyName in CopyPaste_Manager.CropVarieties)
                    {
                        if (!CropVarieties.Any((AdminCropsView_SelectedCropView_CropVariety_ViewModel t) => t.CropVarietyName == varietyName))
                        {
                            CropVariety newCropVariety = new CropVariety(dbinfo);
                            newCropVariety.CropID = SelectedCrop.CropID;
                            newCropVariety.Description = varietyName;
                            newCropVariety.Save();
                        }
                    }
                }
            });
        }
    }

    /// <summary>
    /// Saves an insect with no name for the selected crop. It appears through On_CropInsect_Event.
    /// </summary>
    public ICommand AddCropInsectCommand
    {
        get
        {
            return new DelegateCommand(async delegate
            {
                CropInsect cropInsect = new CropInsect(dbinfo);
                cropInsect.CropID = SelectedCrop.CropID;
                cropInsect.Save();
            });
        }
    }

    /// <summary>
    /// Same copy pattern as varieties, filling CopyPaste_Manager.CropInsects, and null when empty.
    /// </summary>
    public ICommand CopyAllCropInsectsCommand
    {
        get
        {
            return new DelegateCommand(async delegate
            {
                List<string> cropInsects = new List<string>();
                foreach (AdminCropsView_SelectedCropView_CropInsect_ViewModel cropInsect in CropInsects)
                {
                    cropInsects.Add(cropInsect.CropInsectName);
                }
                CopyPaste_Manager.CropInsects = ((cropInsects.Count() <= 0) ? null : cropInsects);
            });
        }
    }

    public ICommand CopySelectedCropInsectsCommand
    {
        get
        {
            return new DelegateCommand(async delegate
            {
                List<string> cropInsects = new List<string>();
                foreach (AdminCropsView_SelectedCropView_CropInsect_ViewModel cropInsect in CropInsects)
                {
                    if (cropInsect.IsSelected)
                    {
                        cropInsects.Add(cropInsect.CropInsectName);
                    }
                }
                CopyPaste_Manager.CropInsects = ((cropInsects.Count() <= 0) ? null : cropInsects);
            });
        }
    }

    /// <summary>
    /// Pastes insect names, skipping any that already match a loaded row's CropInsectName exactly.
    /// </summary>
    public ICommand PasteCropInsectsCommand
    {
        get
        {
            return new DelegateCommand(async delegate
            {
                if (CopyPaste_Manager.CropInsects != null)
                {
                    foreach (string insectName in CopyPaste_Manager.CropInsects)
                    {
                        if (!CropInsects.Any((AdminCropsView_SelectedCropView_CropInsect_ViewModel t) => t.CropInsectName == insectName))
                        {
                            CropInsect newCropInsect = new CropInsect(dbinfo);
                            newCropInsect.CropID = SelectedCrop.CropID;
                            newCropInsect.InsectName = insectName;
                            newCropInsect.Save();
                        }
                    }
                }
            });
        }
    }

    /// <summary>
    /// Saves an unnamed disease for the selected crop. It appears through On_CropDisease_Event.
    /// </summary>
    public ICommand AddCropDiseaseCommand
    {
        get
        {
            return new DelegateCommand(async delegate
            {
                CropDisease cropDisease = new CropDisease(dbinfo);
                cropDisease.CropID = SelectedCrop.CropID;
                cropDisease.Save();
            });
        }
    }

    /// <summary>
    /// Same copy pattern, filling CopyPaste_Manager.CropDiseases, and null when empty.
    /// </summary>
    public ICommand CopyAllCropDiseasesCommand
    {
        get
        {
            return new DelegateCommand(async delegate
            {
                List<string> cropDiseases = new List<string>();
                foreach (AdminCropsView_SelectedCropView_CropDisease_ViewModel cropDisease in CropDiseases)
                {
                    cropDiseases.Add(cropDisease.CropDiseaseName);
                }
                CopyPaste_Manager.CropDiseases = ((cropDiseases.Count() <= 0) ? null : cropDiseases);
            });
        }
    }

    public ICommand CopySelectedCropDiseasesCommand
    {
        get
        {
            return new DelegateCommand(async delegate
            {
                List<string> cropDiseases = new List<string>();
                foreach (AdminCropsView_SelectedCropView_CropDisease_ViewModel cropDisease in CropDiseases)
                {
                    if (cropDisease.IsSelected)
                    {
                        cropDiseases.Add(cropDisease.CropDiseaseName);
                    }
                }
                CopyPaste_Manager.CropDiseases = ((cropDiseases.Count() <= 0) ? null : cropDiseases);
            });
        }
    }

    /// <summary>
    /// Builds a new assignment from the form, with a fresh CropAIModelID, and sends it to the
    /// server. It then resets the form and reloads the assignment list.
    /// </summary>
    public ICommand AddElnoRexAIModelCommand
    {
        get
        {
            return new DelegateCommand(async delegate
            {
                if (SelectedAIModel != null)
                {
                    ElnoRexCropAIModel_DO sendRow = new ElnoRexCropAIModel_DO
                    {
                        AIModelPath = SelectedAIModel,
                        CropID = SelectedCrop.CropID,
                        CropAIModelID = Guid.NewGuid(),
                        DetectionType = textDetectionType,
                        ShapeKey = textShapeKey,
                        IsCropType = checkbxIsCropType
                    };
                    // An empty path is not sent to the server, but the form is still reset and the
                    // list still reloaded.
                    if (!sendRow.AIModelPath.Equals(string.Empty))
                    {
                        await CropRecordsPCL.ServerConnection.ElnoRexCropAIModel_ServerRequests.AddElnoRexCropAIModel(_serverConnection, sendRow);
                    }
                    // Clearing the form before reloading means a second click cannot resend the
                    // same assignment, because the null check above then fails.
                    SelectedAIModel = null;
                    textDetectionType = string.Empty;
                    textShapeKey = string.Empty;
                    checkbxIsCropType = false;
                    // LoadDefaultAIModels also hides the update panel and the warning.
                    await LoadDefaultAIModels();
                }
            });
        }
    }

    /// <summary>
    /// Pastes disease names, skipping those already matching a loaded row's CropDiseaseName
    /// exactly.
    /// </summary>
    public ICommand PasteCropDiseasesCommand
    {
        get
        {
            return new DelegateCommand(async delegate
            {
                if (CopyPaste_Manager.CropDiseases != null)
                {
                    foreach (string diseaseName in CopyPaste_Manager.CropDiseases)
                    {
                        if (!CropDiseases.Any((AdminCropsView_SelectedCropView_CropDisease_ViewModel t) => t.CropDiseaseName == diseaseName))
                        {
                            CropDisease newCropDisease = new CropDisease(dbinfo);
                            newCropDisease.CropID = SelectedCrop.CropID;
                            newCropDisease.DiseaseName = diseaseName;
                            newCropDisease.Save();
                        }
                    }
                }
            });
        }
    }

    /// <summary>
    /// Takes the chosen drop-down item and assigns its Text through the CropGroup setter, which
    /// saves it to the crop. Items of any other type are ignored.
    /// </summary>
    public RelayCommand<ViewModelBaseWPF> ChooseCropGroupCommand
    {
        get
        {
            return new RelayCommand<ViewModelBaseWPF>(async delegate (ViewModelBaseWPF viewModel)
            {
                if (viewModel is UnLinkedComboBoxTextViewModel)
                {
                    UnLinkedComboBoxTextViewModel unLinkedComboBoxTextViewModel = viewModel as UnLinkedComboBoxTextViewModel;
                    CropGroup = unLinkedComboBoxTextViewModel.Text;
                }
            });
        }
    }

    /// <summary>
    /// Same as ChooseCropGroupCommand, routed through the PlantGroup setter.
    /// </summary>
    public RelayCommand<ViewModelBaseWPF> ChoosePlantGroupCommand
    {
        get
        {
            return new RelayCommand<ViewModelBaseWPF>(async delegate (ViewModelBaseWPF viewModel)
            {
                if (viewModel is UnLinkedComboBoxTextViewModel)
                {
                    UnLinkedComboBoxTextViewModel unLinkedComboBoxTextViewModel = viewModel as UnLinkedComboBoxTextViewModel;
                    PlantGroup = unLinkedComboBoxTextViewModel.Text;
                }
            });
        }
    }

    /// <summary>
    /// Deletes a crop AI model assignment on the server and reloads the list. Non-administrators
    /// and a null row get no action.
    /// </summary>
    public RelayCommand<AdminCropsView_SelectedCropView_DefaultAIModels_ViewModel> DeleteDefaultModelCommand
    {
        get
        {
            return new RelayCommand<AdminCropsView_SelectedCropView_DefaultAIModels_ViewModel>(async delegate (AdminCropsView_SelectedCropView_DefaultAIModels_ViewModel viewModel)
            {
                if (clientDeviceUser.IsAdministrator && viewModel != null)
                {
                    await CropRecordsPCL.ServerConnection.ElnoRexCropAIModel_ServerRequests.DeleteElnoRexCropAIModel(_serverConnection, viewModel.CropAIModelID);
                    await LoadDefaultAIModels();
                }
            });
        }
    }

    /// <summary>
    /// Shows the bulk-update panel. ShowUpdateCommand sets it to true; LoadDefaultAIModels and a
    /// successful bulk update set it to false.
    /// </summary>
    public bool UpdateIsVisible
    {
        get
        {
            return _updateIsVisible;
        }
        set
        {
            _updateIsVisible = value;
            RaisePropertyChanged("UpdateIsVisible");
        }
    }

    /// <summary>
    /// Set to true when a bulk update is refused because the two paths do not match. It is cleared
    /// on reload and after a successful update.
    /// </summary>
    public bool WarningIsVisible
    {
        get
        {
            return _warningIsVisible;
        }
        set
        {
            _warningIsVisible = value;
            RaisePropertyChanged("WarningIsVisible");
        }
    }

    public int UpdateCount
    {
        get
        {
            return _updateCount;
        }
        set
        {
            _updateCount = value;
            RaisePropertyChanged("UpdateCount");
        }
    }

    /// <summary>
    /// Opens the bulk-update panel for the clicked assignment, records its model path, and asks the
    /// server how many crop AI models use that path.
    /// </summary>
    public RelayCommand<AdminCropsView_SelectedCropView_DefaultAIModels_ViewModel> ShowUpdateCommand
    {
        get
        {
            return new RelayCommand<AdminCropsView_SelectedCropView_DefaultAIModels_ViewModel>(async (AdminCropsView_SelectedCropView_DefaultAIModels_ViewModel cropAIModel) =>
            {
                UpdateIsVisible = true;
                SelectedAIModeltoUpdate = cropAIModel.selectedAIModel.AIModelPath;
                // The panel is made visible before the count request, so it shows the previous
                // UpdateCount until the server answers.
                UpdateCount = (await ElnoRexCropAIModel_Helper.GetAllCropAIModels_byAIModelPath(_serverConnection, SelectedAIModeltoUpdate)).Count;
            });
        }
    }

    /// <summary>
    /// Replaces one model path with another across the crop AI models that use it. It runs only
    /// when both paths have at least four dash-separated segments and their fourth segments match,
    /// ignoring case.
    /// </summary>
    public ICommand BulkUpdateCropAIModelsCommand
    {
        get
        {
            return new DelegateCommand(async delegate
            {
                string[] array = SelectedAIModeltoUpdate.Split('-');
                string[] array2 = SelectedUpdateAIModel.Split('-');
                // For example, "a-b-c-Seg-1" and "x-y-z-seg-2" both split into five parts, and
                // "Seg" matches "seg", so the update runs. "a-b-c" has only three parts and is
                // refused.
                if (array.Length > 3 && array2.Length > 3 && array[3].ToLowerInvariant() == array2[3].ToLowerInvariant())
                {
                    await ElnoRexCropAIModel_Helper.GroupUpdateAIModelsforCropAIModels_byModelPath(_serverConnection, SelectedAIModeltoUpdate, SelectedUpdateAIModel);
                    UpdateIsVisible = false;
                    SelectedUpdateAIModel = string.Empty;
                    SelectedAIModeltoUpdate = string.Empty;
                    WarningIsVisible = false;
                    await LoadDefaultAIModels();
                }
                else
                {
                    // A refused update leaves both paths and the panel as they were, so the user
                    // can pick another replacement.
                    WarningIsVisible = true;
                }
            });
        }
    }

    /// <summary>
    /// Must be called before the view model is used. It sets App and dbinfo, which the commands and
    /// Load methods read, and then starts loading.
    /// </summary>
    public void SetApp(CropRecordsApp app, Crop crop)
    {
        App = app;
        dbinfo = clientDeviceUser.UserDB.dbinfo;
        SelectedCrop = crop;
        SelectedCropID = crop?.CropID ?? Guid.Empty;
        UpdateIsVisible = false;
        // LoadData is started without being awaited. Its synchronous part finishes before SetApp
        // returns, and the AI model lists fill in after their server calls complete.
        LoadData();
    }

    /// <summary>
    /// Refreshes every bound value and list from SelectedCrop. Assuming no other awaits in the
    /// helpers, the local database loads run first, then the two server-backed loads run in order.
    /// </summary>
    public async Task LoadData()
    {
        // Group names are loaded even without a crop, using the dbinfo that SetApp assigned.
        GetCropGroupsAndPlantGroups();
        if (SelectedCrop == null)
        {
            CropVisible = false;
        }
        else
        {
            // The backing fields are set directly and notified by hand. Going through the setters
            // would reload the crop and could save it again.
            cropName = SelectedCrop.CropName;
            RaisePropertyChanged("CropName");
            CropVisible = true;
            country = SelectedCrop.Country;
            RaisePropertyChanged("Country");
            cropGroup = SelectedCrop.CropGroup;
            RaisePropertyChanged("CropGroup");
            plantGroup = SelectedCrop.PlantGroup;
            RaisePropertyChanged("PlantGroup");
            vrShortName = SelectedCrop.VRShortName;
            RaisePropertyChanged("VRShortName");
            prescriptionShortName = SelectedCrop.VRPrescFileShortName;
            RaisePropertyChanged("PrescriptionShortName");
            plantStands = SelectedCrop.PlantStands;
            RaisePropertyChanged("PlantStands");
            // The unit is resolved from the crop together with the signed-in user's contact
            // company, so the value shown may not be stored on the crop itself.
            plantStandUnit = CropRecordsPCL.Models.IPlantStandObservation_Manager.GetPlantStandUnit(SelectedCrop, App.NavigationState.ClientDeviceUser.Contact.Company);
            RaisePropertyChanged("PlantStandUnit");
            // Goes through the property so the validity indicator updates along with the loaded
            // text.
            PlantStandsValid = CropRecordsClientDB.Crop_Manager.ValidateTargetPlantStandString(plantStands);
        }
        // The four child loads each clear their list first, so calling LoadData again does not
        // duplicate rows.
        LoadCropStages();
        LoadCropVarieties();
        LoadCropInsects();
        LoadCropDiseases();
        // Must follow LoadCropVarieties, because it reads the freshly loaded CropVarieties.
        LoadHasNoVariety();
        await LoadDefaultAIModels();
        await LoadDetectionTypesAndElnoRexAIModels();
    }

    /// <summary>
    /// Rebuilds the stage rows in the order returned by Crop_Manager. Along the way it repairs sort
    /// orders so they strictly increase, saving each stage it changes.
    /// </summary>
    private void LoadCropStages()
    {
        ViewModelBase_Manager.ClearBindingList(CropDevelopmentStages);
        if (SelectedCrop != null)
        {
            var readOnlyList = CropRecordsClientDB.Crop_Manager.CropDevelopmentStages(SelectedCrop);
            // Starting at -1 lets a first stage with sort order 0 pass unchanged, while any
            // negative first sort order is raised to 0.
            long previousSortOrder = -1L;
            foreach (CropDevelopmentStage item in readOnlyList)
            {
                // For example, stored orders 0, 0, 5, 3 become 0, 1, 5, 6: the second 0 is raised
                // to 1, 5 is kept, and 3 is raised to 6.
                if (item.SortOrder <= previousSortOrder)
                {
                    item.SortOrder = previousSortOrder + 1;
                    item.Save();
                }
                previousSortOrder = item.SortOrder;
                // Each row gets App, the user and its stage through SetApp, rather than through
                // constructor arguments.
                AdminCropsView_SelectedCropView_CropStage_ViewModel stageViewModel = new AdminCropsView_SelectedCropView_CropStage_ViewModel();
                stageViewModel.SetApp(App, clientDeviceUser, item);
                CropDevelopmentStages.Add(stageViewModel);
            }
        }
    }

    /// <summary>
    /// Rebuilds the variety rows from the local database. With no crop selected the list is left
    /// empty.
    /// </summary>
    private void LoadCropVarieties()
    {
        ViewModelBase_Manager.ClearBindingList(CropVarieties);
        if (SelectedCrop != null)
        {
            foreach (CropVariety item in CropRecordsClientDB.Crop_Manager.CropVarieties(SelectedCrop))
            {
                AdminCropsView_SelectedCropView_CropVariety_ViewModel varietyViewModel = new AdminCropsView_SelectedCropView_CropVariety_ViewModel();
                varietyViewModel.SetApp(App, clientDeviceUser, item);
                CropVarieties.Add(varietyViewModel);
            }
        }
    }

    /// <summary>
    /// Rebuilds the insect rows the same way.
    /// </summary>
    private void LoadCropInsects()
    {
        ViewModelBase_Manager.ClearBindingList(CropInsects);
        if (SelectedCrop != null)
        {
            foreach (CropInsect item in CropRecordsClientDB.Crop_Manager.CropInsects(SelectedCrop))
            {
                AdminCropsView_SelectedCropView_CropInsect_ViewModel insectViewModel = new AdminCropsView_SelectedCropView_CropInsect_ViewModel();
                insectViewModel.SetApp(App, clientDeviceUser, item);
                CropInsects.Add(insectViewModel);
            }
        }
    }

    /// <summary>
    /// Rebuilds the disease rows the same way.
    /// </summary>
    private void LoadCropDiseases()
    {
        ViewModelBase_Manager.ClearBindingList(CropDiseases);
        if (SelectedCrop != null)
        {
            foreach (CropDisease item in CropRecordsClientDB.Crop_Manager.CropDiseases(SelectedCrop))
            {
                AdminCropsView_SelectedCropView_CropDisease_ViewModel diseaseViewModel = new AdminCropsView_SelectedCropView_CropDisease_ViewModel();
                diseaseViewModel.SetApp(App, clientDeviceUser, item);
                CropDiseases.Add(diseaseViewModel);
            }
        }
    }

    /// <summary>
    /// Reloads the crop's AI model assignments. It also hides the warning and the update panel,
    /// which is why every add, delete and bulk update ends by calling it.
    /// </summary>
    private async Task LoadDefaultAIModels()
    {
        ViewModelBase_Manager.ClearBindingList(DefaultAIModels);
        WarningIsVisible = false;
        UpdateIsVisible = false;
        if (SelectedCrop != null)
        {
            foreach (ElnoRexCropAIModel item in await CropRecordsClientDB.Crop_Manager.DefaultAIModels(SelectedCrop, clientDeviceUser))
            {
                // Row view models come from the service provider rather than from new, unlike the
                // stage, variety, insect and disease rows.
                AdminCropsView_SelectedCropView_DefaultAIModels_ViewModel requiredService = _serviceProvider.GetRequiredService<AdminCropsView_SelectedCropView_DefaultAIModels_ViewModel>();
                requiredService.SetApp(App, item);
                DefaultAIModels.Add(requiredService);
            }
        }
    }

    /// <summary>
    /// Only active models are offered. ElnoRexAIModelPaths is appended to here and is not cleared
    /// first, unlike ElnoRexAIModels.
    /// </summary>
    private async Task LoadDetectionTypesAndElnoRexAIModels()
    {
        if (SelectedCrop != null)
        {
            CropRecordsPCL.Sync.CropRecordsServerSync.ElnoRexAIModel.Admin_GetElnoRexAIModels.GetAllElnoRexAIModels_ResultDTO result = await CropRecordsPCL.Sync.CropRecordsServerSync.ElnoRexAIModel.Admin_GetElnoRexAIModels.GetElnoRexAIModels1.GetAllElnoRexAIModels(_serverConnection);
            // The list is cleared only after the server result arrives, so the previous models
            // stay visible while the request is pending.
            ViewModelBase_Manager.ClearBindingList(ElnoRexAIModels);
            foreach (CropRecordsPCL.Sync.ElnoRexAIModel_DTO elnoRexAIModel in result.ElnoRexAIModels)
            {
                if (elnoRexAIModel.Active)
                {
                    _ = elnoRexAIModel.ModelPath.Split('/')[1];
                    ElnoRexAIModelPaths.Add(elnoRexAIModel.ModelPath);
                    ElnoRexAIModels.Add(new ElnoRexAIModel
                    {
                        ModelPath = elnoRexAIModel.ModelPath,
                        Active = elnoRexAIModel.Active,
                        Description = elnoRexAIModel.Description,
                        Uploaded = elnoRexAIModel.Uploaded,
                        AiModelType = elnoRexAIModel.AiModelType
                    });
                }
            }
        }
    }

    /// <summary>
    /// Recomputes HasNoVariety from the rows loaded now. An empty list gives false.
    /// </summary>
    private void LoadHasNoVariety()
    {
        AdminCropsView_SelectedCropView_CropVariety_ViewModel adminCropsView_SelectedCropView_CropVariety_ViewModel = CropVarieties.FirstOrDefault((AdminCropsView_SelectedCropView_CropVariety_ViewModel x) => x.IsNoVariety);
        HasNoVariety = adminCropsView_SelectedCropView_CropVariety_ViewModel != null;
    }

    /// <summary>
    /// Refills both drop-down sources from the database. It needs dbinfo, so it can only be called
    /// after SetApp.
    /// </summary>
    private void GetCropGroupsAndPlantGroups()
    {
        CropGroups.Clear();
        foreach (string item in CropRecordsClientDB.Common.CropGroupNames(dbinfo))
        {
            CropGroups.Add(new UnLinkedComboBoxTextViewModel(item));
        }
        PlantGroups.Clear();
        foreach (string plantGroupName in CropRecordsClientDB.Common.PlantGroupNames(dbinfo))
        {
            PlantGroups.Add(new UnLinkedComboBoxTextViewModel(plantGroupName));
        }
    }

    /// <summary>
    /// Hooks the four child-list handlers to App.crNotificationSource. The base class's
    /// SubscribedToEvents flag stops the handlers being registered twice, and the base method runs
    /// either way.
    /// </summary>
    public override void SubscribeEvents()
    {
        if (!base.SubscribedToEvents)
        {
            // WeakEventManager holds the handlers weakly, so the event source alone does not keep
            // this view model alive.
            WeakEventManager<CropRecordsClientDB.CREventSource, CropDevelopmentStage_EventArgs>.AddHandler(App.crNotificationSource, "CropDevelopmentStage_Event", On_CropDevelopmentStage_Event);
            WeakEventManager<CropRecordsClientDB.CREventSource, CropVariety_EventArgs>.AddHandler(App.crNotificationSource, "CropVariety_Event", On_CropVariety_Event);
            WeakEventManager<CropRecordsClientDB.CREventSource, CropInsect_EventArgs>.AddHandler(App.crNotificationSource, "CropInsect_Event", On_CropInsect_Event);
            WeakEventManager<CropRecordsClientDB.CREventSource, CropDisease_EventArgs>.AddHandler(App.crNotificationSource, "CropDisease_Event", On_CropDisease_Event);
        }
        base.SubscribeEvents();
    }

    /// <summary>
    /// Removes the same four handlers, but only when the base class reports that they were
    /// subscribed.
    /// </summary>
    public override void UnsubscribeEvents()
    {
        if (base.SubscribedToEvents)
        {
            WeakEventManager<CropRecordsClientDB.CREventSource, CropDevelopmentStage_EventArgs>.RemoveHandler(App.crNotificationSource, "CropDevelopmentStage_Event", On_CropDevelopmentStage_Event);
            WeakEventManager<CropRecordsClientDB.CREventSource, CropVariety_EventArgs>.RemoveHandler(App.crNotificationSource, "CropVariety_Event", On_CropVariety_Event);
            WeakEventManager<CropRecordsClientDB.CREventSource, CropInsect_EventArgs>.RemoveHandler(App.crNotificationSource, "CropInsect_Event", On_CropInsect_Event);
            WeakEventManager<CropRecordsClientDB.CREventSource, CropDisease_EventArgs>.RemoveHandler(App.crNotificationSource, "CropDisease_Event", On_CropDisease_Event);
        }
        base.UnsubscribeEvents();
    }

    /// <summary>
    /// Keeps CropDevelopmentStages in step with stage events for the selected crop. Events for
    /// other crops, or arriving before SetApp, are ignored.
    /// </summary>
    public void On_CropDevelopmentStage_Event(object Source, CropDevelopmentStage_EventArgs args)
    {
        if (dbinfo != null && SelectedCrop != null && SelectedCrop.CropID == args.CropID)
        {
            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                CropDevelopmentStage cropDevelopmentStage = new CropDevelopmentStage(dbinfo, args.CropDevelopmentStageID);
                // The stage is re-read by ID and added only if it is still in the database, so a
                // Create event for a stage already gone adds nothing.
                if (cropDevelopmentStage.ExistsInDatabase)
                {
                    AdminCropsView_SelectedCropView_CropStage_ViewModel item = new AdminCropsView_SelectedCropView_CropStage_ViewModel();
                    item.SetApp(App, clientDeviceUser, cropDevelopmentStage);
                    CropDevelopmentStages.Add(item);
                }
            }
            else if (!(args.EventTypeVerb == CREventTypeVerb.Update) && args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                // Only Destroy reaches this line. Update events leave the stage rows as they are.
                ViewModelBase_Manager.RemoveMatchingItems(CropDevelopmentStages, args.CropDevelopmentStageID);
            }
        }
    }

    /// <summary>
    /// Like the stage handler, with one difference: an Update that marks a variety Obsolete removes
    /// its row, and other updates are left alone.
    /// </summary>
    public void On_CropVariety_Event(object Source, CropVariety_EventArgs args)
    {
        if (dbinfo != null && SelectedCrop != null && SelectedCrop.CropID == args.CropID)
        {
            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                CropVariety cropVariety = new CropVariety(dbinfo, args.CropVarietyID);
                if (cropVariety.ExistsInDatabase)
                {
                    AdminCropsView_SelectedCropView_CropVariety_ViewModel item = new AdminCropsView_SelectedCropView_CropVariety_ViewModel();
                    item.SetApp(App, clientDeviceUser, cropVariety);
                    CropVarieties.Add(item);
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                // Obsolete varieties are dropped from the list as soon as the update arrives, even
                // though the record itself still exists.
                if (new CropVariety(clientDeviceUser.dbinfo, args.CropVarietyID).Obsolete)
                {
                    ViewModelBase_Manager.RemoveMatchingItems(CropVarieties, args.CropVarietyID);
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                ViewModelBase_Manager.RemoveMatchingItems(CropVarieties, args.CropVarietyID);
            }
        }
        // Runs after every variety event, even one for another crop, so HasNoVariety always
        // matches the rows currently loaded.
        LoadHasNoVariety();
    }

    /// <summary>
    /// Keeps CropInsects in step with insect events for the selected crop. Create adds a row only
    /// when the insect still exists.
    /// </summary>
    public void On_CropInsect_Event(object Source, CropInsect_EventArgs args)
    {
        if (dbinfo != null && SelectedCrop != null && SelectedCrop.CropID == args.CropID)
        {
            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                CropInsect cropInsect = new CropInsect(dbinfo, args.CropInsectID);
                if (cropInsect.ExistsInDatabase)
                {
                    AdminCropsView_SelectedCropView_CropInsect_ViewModel item = new AdminCropsView_SelectedCropView_CropInsect_ViewModel();
                    item.SetApp(App, clientDeviceUser, cropInsect);
                    CropInsects.Add(item);
                }
            }
            else if (!(args.EventTypeVerb == CREventTypeVerb.Update) && args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                // Only Destroy removes a row; Update events change nothing here.
                ViewModelBase_Manager.RemoveMatchingItems(CropInsects, args.CropInsectID);
            }
        }
    }

    /// <summary>
    /// Keeps CropDiseases in step with disease events for the selected crop, following the same
    /// rules as the insect handler.
    /// </summary>
    public void On_CropDisease_Event(object Source, CropDisease_EventArgs args)
    {
        if (dbinfo != null && SelectedCrop != null && SelectedCrop.CropID == args.CropID)
        {
            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                CropDisease cropDisease = new CropDisease(dbinfo, args.CropDiseaseID);
                if (cropDisease.ExistsInDatabase)
                {
                    AdminCropsView_SelectedCropView_CropDisease_ViewModel item = new AdminCropsView_SelectedCropView_CropDisease_ViewModel();
                    item.SetApp(App, clientDeviceUser, cropDisease);
                    CropDiseases.Add(item);
                }
            }
            else if (!(args.EventTypeVerb == CREventTypeVerb.Update) && args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                // Only Destroy removes a row; Update events change nothing here.
                ViewModelBase_Manager.RemoveMatchingItems(CropDiseases, args.CropDiseaseID);
            }
        }
    }

    /// <summary>
    /// Clears the crop group, plant group, variety, insect, disease and stage lists through
    /// ViewModelBase_Manager before base disposal.
    /// </summary>
    public override void Dispose()
    {
        ViewModelBase_Manager.ClearBindingList(CropGroups);
        ViewModelBase_Manager.ClearBindingList(PlantGroups);
        ViewModelBase_Manager.ClearBindingList(CropVarieties);
        ViewModelBase_Manager.ClearBindingList(CropInsects);
        ViewModelBase_Manager.ClearBindingList(CropDiseases);
        ViewModelBase_Manager.ClearBindingList(CropDevelopmentStages);
        base.Dispose();
    }
}
