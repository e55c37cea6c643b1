/*
 * Backs a popover that removes every default-crop link belonging to one crop group. OpenPopover
 * must run first: it stores the parent view model and fills CropGroups with the distinct groups of
 * the parent's CropList, which holds all crops, not only those on the model. DeleteCommand sends
 * one awaited server delete per link in the parent's ElnoRexModelCrops whose group equals
 * SelectedCropGroup, then reloads the parent's list. CancelCommand clears the selection and closes
 * the popover.
 */
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.Admin;
using CropRecordsPCL;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL.ServerConnection.ElnoRex;
using CropRecordsPCL.Models.ElnoRex;
using System.Windows.Forms;
using CropRecordsWPF;
using CropRecordsPCL.Models;
using DynamicData;

namespace DalbeZo.Views.ElnoRex.ElnoRexModelDefaultCrops
{
    [SRDITransient]
    public class ElnoRexModelDefaultCrops_DeleteCropGroup_ViewModel : ViewModelBase
    {
        #region PCL
        private MELLAREXServerConnection _serverConnection;
        #endregion

        #region Constructor
        public ElnoRexModelDefaultCrops_DeleteCropGroup_ViewModel(MELLAREXServerConnection serverConnection)
        {
            _serverConnection = serverConnection;

            _cropGroups = new BindingList<string>();

            _selectedCropGroup = string.Empty;
        }
        #endregion

        #region Other Properties
        /// <summary>
        /// Null until OpenPopover sets it; both commands read it.
        /// </summary>
        private ElnoRexModelDefaultCrops_ViewModel Parent { get; set; }

        private BindingList<string> _cropGroups;
        public BindingList<string> CropGroups
        {
            get { return _cropGroups;} 
            set
            {
                _cropGroups = value;
                RaisePropertyChanged("CropGroups");
            }
        }

        private string _selectedCropGroup;
        public string SelectedCropGroup 
        {
            get { return _selectedCropGroup; }
            set
            {
                _selectedCropGroup = value;
                RaisePropertyChanged("SelectedCropGroup");
            }
        }


        #endregion

        #region Methods
        public override Type WPFViewType()
        {
            return typeof(ElnoRexModelDefaultCrops_DeleteCropGroup_PopoverView);
        }

        public void OpenPopover(ElnoRexModelDefaultCrops_ViewModel parent)
        {
            Parent = parent;

            CropGroups.Clear();
            // Distinct uses exact, case-sensitive string equality, so "Cereal" and "cereal" appear
            // as two entries.
            CropGroups.AddRange(Parent.CropList.Select(x => x.CropGroup).Distinct());
            RaisePropertyChanged("CropGroups");
        }
        #endregion

        #region Commands
        public ICommand DeleteCommand => new DelegateCommand(async () =>
        {
            // An empty or whitespace selection does nothing and leaves the popover open.
            if (string.IsNullOrWhiteSpace(SelectedCropGroup))
                return;

            Parent.Loading = true;
            // The popover is closed and the parent marked loading before any delete request is
            // sent.
            Parent.DeleteCropGroupPopoverToggle = false;
            foreach(ElnoRexModelDefaultCrop crop in Parent.ElnoRexModelCrops)
            {
                if (crop.CropGroup == SelectedCropGroup)
                {
                    await ElnoRexCropAIModel_ServerRequests.DeleteElnoRexCropAIModel(_serverConnection, crop.CropAIModelID);
                }
            }
            // Cleared so the next opening starts with no group selected.
            SelectedCropGroup = string.Empty;
            await Parent.GetCropsForModel();
            Parent.Loading = false;
        });

        public ICommand CancelCommand => new DelegateCommand(() =>
        {
            SelectedCropGroup = string.Empty;
            Parent.DeleteCropGroupPopoverToggle = false;
        });
        #endregion
    }
}
