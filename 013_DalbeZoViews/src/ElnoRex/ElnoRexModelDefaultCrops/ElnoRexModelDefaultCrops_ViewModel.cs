/*
 * Manages the crops linked by default to one AI model, and the commands that add or remove those
 * links on the server. SetApp must be awaited first: it creates the request repository, stores the
 * model, loads every crop into CropList, builds ElnoRexModelCrops from the model's links joined to
 * CropList, and loads the model's detection type. RemoveCommand, RemoveSelectedCommand and
 * CheckMissingCropsCommand each refetch ElnoRexModelCrops in a finally block and clear Loading.
 * Three child popover view models receive this instance through OpenPopover and act on its list
 * and flags.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CropRecordsClientDB;
using Wpf.Ui.Appearance;
using CropRecordsPCL.ServerConnection.ElnoRex;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Models.ElnoRex;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using CropRecordsPCL.Models;
using System.ComponentModel;
using System.Windows.Forms;
using CropRecordsPCL.ServerConnection.Admin;
using CropRecordsPCL.ServerConnection.Admin.AdminCrops;
using DynamicData;

namespace DalbeZo.Views.ElnoRex.ElnoRexModelDefaultCrops
{
    [SRDISingleton]
    public class ElnoRexModelDefaultCrops_ViewModel : ViewModelBase
    {
        #region PCL
        private MELLAREXServerConnection _serverConnection;
        private ClientDeviceUser _clientDeviceUser;
        /// <summary>
        /// Null until SetApp creates it; GetDetectionType calls through it, so that method cannot
        /// run before SetApp.
        /// </summary>
        private IElnoRexServerRequestRepository _elnoRexServerRequestRepository;
        #endregion

        #region Constructor
        public ElnoRexModelDefaultCrops_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection,
            ElnoRexModelDefaultCrops_AddCrop_ViewModel addCropViewModel,
            ElnoRexModelDefaultCrops_AddCropGroup_ViewModel addCropGroupViewModel,
            ElnoRexModelDefaultCrops_DeleteCropGroup_ViewModel deleteCropGroupViewModel)
        {
            _serverConnection = serverConnection;
            _clientDeviceUser = clientDeviceUser;

            AddCropViewModel = addCropViewModel;

            AddCropGroupViewModel = addCropGroupViewModel;

            DeleteCropGroupViewModel = deleteCropGroupViewModel;

            // Both collections are created once here; the loaders below clear and refill these
            // same instances instead of assigning new ones, so bindings keep one reference.
            ElnoRexModelCrops = new ObservableCollection<ElnoRexModelDefaultCrop>();

            CropList = new BindingList<CropDto>();
        }
        #endregion



        #region View Models
        public ElnoRexModelDefaultCrops_AddCrop_ViewModel AddCropViewModel { get; set; }
        public ElnoRexModelDefaultCrops_AddCropGroup_ViewModel AddCropGroupViewModel { get; set; }
        public ElnoRexModelDefaultCrops_DeleteCropGroup_ViewModel DeleteCropGroupViewModel { get; set; }
        #endregion

        #region Other Properties
        /// <summary>
        /// Null until SetApp; GetCropsForModel reads its ModelPath and CheckMissingCropsCommand its
        /// AiModelType.
        /// </summary>
        public ElnoRexAiModel ElnoRexAiModel { get; set; }
        /// <summary>
        /// Filled by GetDetectionType; CheckMissingCropsCommand copies its DetectionTypeName and
        /// ShapeKey into each new link.
        /// </summary>
        public ElnoRexDetectionType ElnoRexDetectionType { get; set; }
        public ObservableCollection<ElnoRexModelDefaultCrop> ElnoRexModelCrops { get; set; }
        public BindingList<CropDto> CropList { get; set; }

        private bool _addCropPopoverToggle;
        /// <summary>
        /// Each toggle setter raises PropertyChanged on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public bool AddCropPopoverToggle
        {
            get { return _addCropPopoverToggle; }
            set
            {
                _addCropPopoverToggle = value;
                RaisePropertyChanged("AddCropPopoverToggle");
            }
        }

        private bool _addCropGroupPopoverToggle;
        public bool AddCropGroupPopoverToggle
        {
            get { return _addCropGroupPopoverToggle; }
            set
            {
                _addCropGroupPopoverToggle = value;
                RaisePropertyChanged("AddCropGroupPopoverToggle");
            }
        }

        private bool _deleteCropGroupPopoverToggle;
        public bool DeleteCropGroupPopoverToggle
        {
            get { return _deleteCropGroupPopoverToggle; }
            set
            {
                _deleteCropGroupPopoverToggle = value;
                RaisePropertyChanged("DeleteCropGroupPopoverToggle");
            }
        }

        public string MissingCropsInfoText
        {
            get
            {
                return "Checks all crop groups currently assigned to the model for any missing member crops. You can then add the missing crops if you wish.";
            }
        }
        #endregion



        #region Methods
        public override Type WPFViewType()
        {
            return typeof(ElnoRexModelDefaultCropsView);
        }

        /// <summary>
        /// The order matters: CropList must be loaded before GetCropsForModel joins links to it,
        /// and the repository must exist before GetDetectionType uses it.
        /// </summary>
        public async Task SetApp(ElnoRexAiModel model)
        {
            Loading = true;

            _elnoRexServerRequestRepository = new ElnoRexServerRequestRepository(_serverConnection);

            ElnoRexAiModel = model;
            await GetCrops();
            await GetCropsForModel();
            await GetDetectionType();

            Loading = false;
        }

        /// <summary>
        /// Closes the add-crop popover and rebuilds ElnoRexModelCrops from the server. A link whose
        /// CropID is not in CropList keeps a null name, group and country. The ordinal ignore-case
        /// comparer sorts those null names first.
        /// </summary>
        public async Task GetCropsForModel()
        {
            AddCropPopoverToggle = false;

            List<IElnoRexCropAIModel> elnoRexModelDefaultCrops = await ElnoRexCropAIModel_Helper
                .GetAllCropAIModels_byAIModelPath(this._serverConnection, ElnoRexAiModel.ModelPath);

            ElnoRexModelCrops.Clear();
            // Each link is matched to CropList with a linear FirstOrDefault, so cost grows with
            // links times crops, and if two crops share an ID the first wins. OrderBy is stable,
            // so links with equal names keep their server order.
            List<ElnoRexModelDefaultCrop> itemsToAdd = elnoRexModelDefaultCrops.Select(crop =>
            {
                CropDto correctCrop = CropList.FirstOrDefault(c => c.CropID == crop.CropID);
                return new ElnoRexModelDefaultCrop
                {
                    CropAIModelID = crop.CropAIModelID,
                    CropID = crop.CropID,
                    DetectionType = crop.DetectionType,
                    ShapeKey = crop.ShapeKey,
                    IsCropType = crop.IsCropType,
                    CropName = correctCrop?.CropName,
                    CropGroup = correctCrop?.CropGroup,
                    Country = correctCrop?.Country,
                };
            })
            .OrderBy(crop => crop.CropName, StringComparer.OrdinalIgnoreCase)
            .ToList();
            ElnoRexModelCrops.AddRange(itemsToAdd);
        }

        private async Task GetCrops()
        {
            // Cleared first so repeated calls, such as the one in CheckMissingCropsCommand, do not
            // duplicate entries.
            ViewModelBase_Manager.ClearBindingList(CropList);

            AdminGetAllCropsResultDTO resultDTO = await AdminCropsServerRequest_Repository
                .GetAllCrops(_serverConnection);

            CropList.AddRange(resultDTO
                .Data
                .OrderBy(crop => crop.CropName, StringComparer.OrdinalIgnoreCase)
                .ToList());
        }

        private async Task GetDetectionType()
        {
            // The request object carries only the model's detection type ID; the object returned
            // by the server replaces ElnoRexDetectionType.
            ElnoRexDetectionType elnoRexDetectionType = new ElnoRexDetectionType
            {
                ElnoRexDetectionTypeId = ElnoRexAiModel.ElnoRexDetectionTypeId
            };

            ElnoRexDetectionType = await _elnoRexServerRequestRepository
                .GetElnoRexDetectionTypeById(elnoRexDetectionType);
        }
        #endregion

        #region Commands
        /// <summary>
        /// Being expression-bodied, each read of this property builds a new command. Every return
        /// sits inside try, so cancelling the prompt or hitting an empty ID still runs the finally
        /// block: the list is refetched and Loading cleared even when nothing was deleted.
        /// </summary>
        public RelayCommand<ElnoRexModelDefaultCrop> RemoveCommand => new RelayCommand<ElnoRexModelDefaultCrop>(async row =>
        {
            try
            {
                if (System.Windows.Forms.MessageBox.Show(
                    $"Are you sure you want to remove {row.CropName} from the default crops for this model?",
                    "Remove Default Crop?", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                    return;

                // A link with an empty CropAIModelID has no ID to send, so no delete request is
                // made.
                if ((row.CropAIModelID == Guid.Empty))
                    return;

                Loading = true;

                await ElnoRexCropAIModel_ServerRequests.DeleteElnoRexCropAIModel(_serverConnection, row.CropAIModelID);

                return;
            }
            catch (Exception exc)
            {
                // Exceptions are only written to the console; the user sees no message, and the
                // finally block still reloads.
                Console.WriteLine(exc.StackTrace);
                return;
            }
            finally
            {
                await GetCropsForModel();
                Loading = false;
            }
        });

        public ICommand RemoveSelectedCommand => new DelegateCommand(async () =>
        {
            try
            {
                // Counts ticked rows; with 3 ticked, the prompt reads "remove the selected 3
                // crops".
                int selectedCount = ElnoRexModelCrops.Count(crop => crop.Checkbox.IsChecked);

                if (selectedCount == 0)
                {
                    // This early exit also reaches the finally block, so the list is refetched and
                    // its items replaced by new objects.
                    System.Windows.Forms.MessageBox.Show("Select at least one crop to remove.", "No Crops Selected");
                    return;
                }

                if (System.Windows.Forms.MessageBox.Show(
                    $"Are you sure you want to remove the selected {selectedCount} crops from the default crops for this model?",
                    "Remove Default Crop?", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                    return;

                Loading = true;

                
                // Deletes are awaited one at a time. ElnoRexModelCrops is not changed until the
                // finally block reloads it.
                foreach(ElnoRexModelDefaultCrop crop in ElnoRexModelCrops.Where(crop => crop.Checkbox.IsChecked))
                {
                     await ElnoRexCropAIModel_ServerRequests.DeleteElnoRexCropAIModel(_serverConnection, crop.CropAIModelID);
                }

                return;
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.StackTrace);
                return;
            }
            finally
            {
                await GetCropsForModel();
                Loading = false;
            }
        });

        public ICommand CheckMissingCropsCommand => new DelegateCommand(async () =>
        {
            try
            {
                // CropList is refetched first so crops created since SetApp are considered.
                await GetCrops();

                // Get the unique crop groups from ModelDefaultCrops
                List<string> uniqueCropGroups = ElnoRexModelCrops
                    .Where(crop => !string.IsNullOrEmpty(crop.CropGroup))
                    .Select(crop => crop.CropGroup)
                    .Distinct()
                    .ToList();

                // Find missing crops by crop group but exclude crops that are already in ModelDefaultCrops
                List<CropDto> missingCrops = CropList
                    .Where(crop => uniqueCropGroups.Contains(crop.CropGroup) &&
                                   ElnoRexModelCrops.All(existingCrop => existingCrop.CropID != crop.CropID))
                    .ToList();

                // missingCrops holds the CropList crops whose group is one of the model's
                // non-empty groups and whose CropID no model link has. Example: links A (group
                // Cereal) and B (no group), CropList A, C (Cereal) and D (no group): only C is
                // missing, because empty groups are dropped before matching. Group matching is
                // exact and case-sensitive.
                if (missingCrops.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show("No missing crops found in the model.", "Missing Crops");
                    return;
                }

                // The dialog gets only display strings. A false or null result (GetValueOrDefault
                // maps null to false) adds nothing; a true result adds every crop in missingCrops.
                AddMissingCropsDialog dialog =
                    new(missingCrops.Select(crop => $"{crop.CropName} (Crop Group: {crop.CropGroup}, Country: {crop.Country})").ToList());

                if (!dialog.ShowDialog().GetValueOrDefault())
                {
                    return;
                }

                // Only CropAndWeeds models ask; for every other type IsCropType is always
                // false. Cancel stops before anything is added.
                bool isCropType = false;
                if (ElnoRexAiModel.AiModelType == CropRecordsPCL.Enums.ElnoRexAiModelType.CropAndWeeds)
                {
                    // The single answer applies to all new links: Yes sets IsCropType true and No
                    // sets it false.
                    var result = System.Windows.MessageBox.Show("Should these crops be checked for crop coverage percentage using this model?", "Set IsCropType", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                    if (result == MessageBoxResult.Cancel)
                        return;
                    isCropType = result == MessageBoxResult.Yes;
                }

                Loading = true;

                // Add each missing crop using the existing method
                foreach (CropDto crop in missingCrops)
                {
                    // Each link gets a new client-side Guid. The detection type and shape key come
                    // from ElnoRexDetectionType, so SetApp must have loaded it first.
                    ElnoRexCropAIModel_DO elnoRexCropAiModel = new ElnoRexCropAIModel_DO
                    {
                        AIModelPath = ElnoRexAiModel.ModelPath,
                        CropID = crop.CropID,
                        CropAIModelID = Guid.NewGuid(),
                        DetectionType = ElnoRexDetectionType.DetectionTypeName,
                        ShapeKey = ElnoRexDetectionType.ShapeKey,
                        IsCropType = isCropType
                    };

                    // AIModelPath is the same for every crop, so an empty or whitespace ModelPath
                    // skips all adds while the finally block still reloads.
                    if (!string.IsNullOrWhiteSpace(elnoRexCropAiModel.AIModelPath))
                    {
                        await ElnoRexCropAIModel_ServerRequests.AddElnoRexCropAIModel(_serverConnection, elnoRexCropAiModel);
                    }
                }

                return;
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.StackTrace);
                return;
            }
            finally
            {
                // Shows the newly added links, or the unchanged list after an early return or a
                // failure.
                await GetCropsForModel();
                Loading = false;
            }
        });

        public ICommand OpenAddCropCommand => new DelegateCommand(() =>
        {
            // OpenPopover runs before the toggle flips, so the child has its parent and data
            // before it shows; it also runs when the click closes an open popover.
            AddCropViewModel.OpenPopover(this);
            AddCropPopoverToggle = !AddCropPopoverToggle;
        });

        public ICommand OpenAddCropGroupCommand => new DelegateCommand(() =>
        {
            AddCropGroupViewModel.OpenPopover(this);
            // Same order as the add-crop command: the child is prepared, then the toggle flips.
            AddCropGroupPopoverToggle = !AddCropGroupPopoverToggle;
        });

        public ICommand OpenDeleteCropGroupCommand => new DelegateCommand(() =>
        {
            DeleteCropGroupViewModel.OpenPopover(this);
            // Refills the child's group list from CropList each time, then flips the toggle.
            DeleteCropGroupPopoverToggle = !DeleteCropGroupPopoverToggle;
        });
        #endregion
    }
}
