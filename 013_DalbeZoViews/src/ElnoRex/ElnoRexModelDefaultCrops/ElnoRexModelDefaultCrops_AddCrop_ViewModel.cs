/*
 * Backs the popover that links every crop sharing one chosen name to the parent view model's
 * current AI model and detection type. OpenPopover must run first: it stores the parent, reloads
 * both crop lists from the parent and copies the model path, detection type name and shape key
 * into the form. FilteredCropList offers each crop name once while CropList keeps every entry, so
 * SaveCommand can post a record for each crop with the chosen name that the parent does not
 * already list, then clear the form and reload the parent.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System.ComponentModel;
using System.Windows.Input;
using CropRecordsWPF;
using CropRecordsPCL.ServerConnection;
using DynamicData;

namespace DalbeZo.Views.ElnoRex.ElnoRexModelDefaultCrops
{
    [SRDITransient]
    public class ElnoRexModelDefaultCrops_AddCrop_ViewModel : ViewModelBase
    {

        private MELLAREXServerConnection _serverConnection;

        public ElnoRexModelDefaultCrops_AddCrop_ViewModel(MELLAREXServerConnection serverConnection)
        {
            _serverConnection = serverConnection;
            _cropList = new BindingList<CropDto>();
            _filteredCropList = new BindingList<CropDto>();
            _elnoRexCropAIModelForm = new ElnoRexModelDefaultCrop();
        }

        /// <summary>
        /// Set only by OpenPopover; both commands read it, so they need OpenPopover to have run
        /// first.
        /// </summary>
        private ElnoRexModelDefaultCrops_ViewModel Parent { get; set; }

        private BindingList<CropDto> _cropList;

        public BindingList<CropDto> CropList
        {
            get
            {
                return _cropList;
            }

            set
            {
                this._cropList = value;
                RaisePropertyChanged(nameof(CropList));
            }
        }

        private BindingList<CropDto> _filteredCropList;

        public BindingList<CropDto> FilteredCropList
        {
            get
            {
                return _filteredCropList;
            }

            set
            {
                this._filteredCropList = value;
                RaisePropertyChanged(nameof(FilteredCropList));
            }
        }

        private ElnoRexModelDefaultCrop _elnoRexCropAIModelForm;

        public ElnoRexModelDefaultCrop ElnoRexCropAIModelForm
        {
            get { return _elnoRexCropAIModelForm; }
            set
            {
                this._elnoRexCropAIModelForm = value;
                RaisePropertyChanged(nameof(ElnoRexCropAIModelForm));
            }
        }

        public override Type WPFViewType()
        {
            return typeof(ElnoRexModelDefaultCrops_AddCrop_PopoverView);
        }

        public void OpenPopover(ElnoRexModelDefaultCrops_ViewModel parent)
        {
            Parent = parent;

            // Set Values
            CropList.Clear();
            // Both lists are emptied before refilling, so reopening the popover does not stack
            // entries from earlier calls.
            FilteredCropList.Clear();
            CropList.AddRange(Parent.CropList);
            // GroupBy on CropName keeps the first crop of each name, e.g. Wheat for one country,
            // Wheat for another and Barley give the choices Wheat and Barley.
            FilteredCropList.AddRange(CropList.GroupBy(c => c.CropName)
                                              .Select(g => g.First()));

            // Model path and detection settings come from the parent's current selection and are
            // shared by every record saved here.
            _elnoRexCropAIModelForm.AIModelPath = Parent.ElnoRexAiModel.ModelPath;
            _elnoRexCropAIModelForm.DetectionType = Parent.ElnoRexDetectionType.DetectionTypeName;
            _elnoRexCropAIModelForm.ShapeKey = Parent.ElnoRexDetectionType.ShapeKey;
            RaisePropertyChanged(nameof(ElnoRexCropAIModelForm));

        }

        public ICommand SaveCommand => new DelegateCommand(async () =>
        {
            // Validate Inputs
            if (ElnoRexCropAIModelForm is null)
            {
                // Only a null form stops the save here; a blank model path is handled per record
                // below.
                return;
            }

            // Show Loading Symbol
            Parent.Loading = true;
            // The popover closes and Loading turns on before any request is made.
            Parent.AddCropPopoverToggle = false;

            // Matching is by exact name over the full CropList, so choosing Wheat selects both
            // Wheat entries from the example above; a name matching nothing posts no records but
            // still clears the form and reloads the parent.
            var cropsToEvent = CropList.Where(x => x.CropName == ElnoRexCropAIModelForm.CropName).ToList();
            
            // Add Crops by name to ElnoRexCropAIModel Table
            foreach (var crop in cropsToEvent)
            {
                // Check if ElnoRexCropAIModel does not exist in the ElnoRexCropAIModel list of DO
                if (!Parent.ElnoRexModelCrops.Any(x => x.CropID == crop.CropID))
                {
                    // New record with a fresh Guid and the form's model path, detection type,
                    // shape key and IsCropType; crops whose CropID the parent already lists were
                    // skipped by the test above.
                    var elnoRexCropAIModelDO = new ElnoRexCropAIModel_DO()
                    {
                        AIModelPath = ElnoRexCropAIModelForm.AIModelPath,
                        CropID = crop.CropID,
                        CropAIModelID = Guid.NewGuid(),
                        DetectionType = ElnoRexCropAIModelForm.DetectionType,
                        ShapeKey = ElnoRexCropAIModelForm.ShapeKey,
                        IsCropType = ElnoRexCropAIModelForm.IsCropType,
                    };

                    // With a blank model path the record is built but never sent.
                    if (!string.IsNullOrWhiteSpace(elnoRexCropAIModelDO.AIModelPath))
                    {
                        // Each request is awaited before the next crop is handled.
                        await ElnoRexCropAIModel_ServerRequests.AddElnoRexCropAIModel(_serverConnection, elnoRexCropAIModelDO);
                    }
                }
            }

            // Clearing empties the chosen name and the model fields; the next OpenPopover refills
            // the model fields.
            ElnoRexCropAIModelForm.Clear();
            RaisePropertyChanged(nameof(ElnoRexCropAIModelForm));

            // Loading is turned off only after the parent has finished reloading.
            await Parent.GetCropsForModel();
            Parent.Loading = false;

        });

        public ICommand CancelCommand => new DelegateCommand(() =>
        {
            ElnoRexCropAIModelForm.Clear();
            RaisePropertyChanged(nameof(ElnoRexCropAIModelForm));
            Parent.AddCropPopoverToggle = false;
        });
    }
}
