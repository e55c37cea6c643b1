/*
 * Backs the popover that links every crop of one chosen crop group to the parent view model's
 * current AI model and detection type. OpenPopover must run first: it stores the parent, fills the
 * group choices from the parent's crop list and copies the model path, detection type name and
 * shape key into the form. SaveCommand posts one record per crop in the selected group that the
 * parent does not already list, then clears the form and has the parent reload; CancelCommand only
 * clears the form and closes the popover.
 */
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using DynamicData;
using System.ComponentModel;
using System.Windows.Input;

namespace DalbeZo.Views.ElnoRex.ElnoRexModelDefaultCrops
{
    [SRDITransient]
    public class ElnoRexModelDefaultCrops_AddCropGroup_ViewModel : ViewModelBase
    {

        private MELLAREXServerConnection _serverConnection;

        public ElnoRexModelDefaultCrops_AddCropGroup_ViewModel(MELLAREXServerConnection serverConnection)
        {
            _serverConnection = serverConnection;
            _cropGroups = new BindingList<string>();
            _selectedCropGroup = string.Empty;
            _elnoRexCropAIModelForm = new ElnoRexModelDefaultCrop();
        }

        /// <summary>
        /// Set only by OpenPopover; both commands dereference it, so they need OpenPopover to have
        /// run first.
        /// </summary>
        private ElnoRexModelDefaultCrops_ViewModel Parent { get; set; }

        private BindingList<string> _cropGroups;

        public BindingList<string> CropGroups
        {
            get
            {
                return _cropGroups;
            }

            set
            {
                this._cropGroups = value;
                RaisePropertyChanged(nameof(CropGroups));
            }
        }
        private string _selectedCropGroup;

        public string SelectedCropGroup
        {
            get { return _selectedCropGroup; }
            set
            {
                this._selectedCropGroup = value;
                RaisePropertyChanged(nameof(SelectedCropGroup));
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
            return typeof(ElnoRexModelDefaultCrops_AddCropGroup_PopoverView);
        }

        public void OpenPopover(ElnoRexModelDefaultCrops_ViewModel parent)
        {
            // Group choices are the distinct CropGroup values of the parent's crops, e.g. crops in
            // groups Grain, Grain and Legume give the choices Grain and Legume.
            Parent = parent;

            // Set Values
            CropGroups.AddRange(Parent.CropList.Select(x => x.CropGroup).Distinct());
            RaisePropertyChanged(nameof(CropGroups));

            // Model path and detection settings come from the parent's current selection, so every
            // record saved from this popover shares them.
            _elnoRexCropAIModelForm.AIModelPath = Parent.ElnoRexAiModel.ModelPath;
            _elnoRexCropAIModelForm.DetectionType = Parent.ElnoRexDetectionType.DetectionTypeName;
            _elnoRexCropAIModelForm.ShapeKey = Parent.ElnoRexDetectionType.ShapeKey;
            RaisePropertyChanged(nameof(ElnoRexCropAIModelForm));

        }

        public ICommand SaveCommand => new DelegateCommand(async () =>
        {
            // Validate Inputs
            if (ElnoRexCropAIModelForm is null || string.IsNullOrWhiteSpace(ElnoRexCropAIModelForm.AIModelPath) || string.IsNullOrWhiteSpace(SelectedCropGroup))
            {
                // Nothing is saved and no loading state is shown when the form has no model path
                // or no group is chosen.
                return;
            }

            // Show Loading Symbol
            Parent.Loading = true;
            // The popover closes before the requests start; Loading stays on until the parent has
            // reloaded.
            Parent.AddCropGroupPopoverToggle = false;
            // Add Crops by group to ElnoRexCropAIModel Table
            foreach (var crop in Parent.CropList)
            {
                // Check if ElnoRexCropAIModel does not exist in the ElnoRexCropAIModel list of DO
                if(crop.CropGroup == SelectedCropGroup && !Parent.ElnoRexModelCrops.Any(x => x.CropID == crop.CropID))
                {
                    // Each new record gets a fresh Guid and copies the form's model path,
                    // detection type, shape key and IsCropType; the CropID test above skips crops
                    // already linked, e.g. three Grain crops with one already listed yield two
                    // posts.
                    var elnoRexCropAIModelDO = new ElnoRexCropAIModel_DO()
                    {
                        AIModelPath = ElnoRexCropAIModelForm.AIModelPath,
                        CropID = crop.CropID,
                        CropAIModelID = Guid.NewGuid(),
                        DetectionType = ElnoRexCropAIModelForm.DetectionType,
                        ShapeKey = ElnoRexCropAIModelForm.ShapeKey,
                        IsCropType = ElnoRexCropAIModelForm.IsCropType,
                    };

                    if (!string.IsNullOrWhiteSpace(elnoRexCropAIModelDO.AIModelPath))
                    {
                        // Requests are awaited one at a time, in crop-list order.
                        await ElnoRexCropAIModel_ServerRequests.AddElnoRexCropAIModel(_serverConnection, elnoRexCropAIModelDO);
                    }
                }
            }

            // Clearing also empties AIModelPath, so the form's model fields are refilled only by
            // the next OpenPopover.
            ElnoRexCropAIModelForm.Clear();
            RaisePropertyChanged(nameof(ElnoRexCropAIModelForm));

            // The parent reloads its crops after all posts finish, and only then is the loading
            // indicator turned off.
            await Parent.GetCropsForModel();
            Parent.Loading = false;

        });

        public ICommand CancelCommand => new DelegateCommand(() =>
        {
            ElnoRexCropAIModelForm.Clear();
            RaisePropertyChanged(nameof(ElnoRexCropAIModelForm));
            Parent.AddCropGroupPopoverToggle = false;
        });
    }
}
