/*
 * Wraps one synced map for a selectable list and adds rounded display text. Selection goes through
 * the IsSelected setter, which marks this wrapper and then executes the shared command with
 * itself. The command's owner clears the other wrappers through SilentlySetIsSelected, which
 * changes state without running the command.
 */
using CropRecordsPCL.Sync;
using System;
using System.Windows.Input;

namespace DalbeZo.Views.ElnoRex
{
    /// <summary>
    /// Wrapper for the ElnoRexReportMap class to allow for selection of the map in the list.
    /// </summary>
    public class ElnoRexReportMapWrapper : ViewModelBase
    {
        private bool _isSelected = false;
        private readonly ICommand _setIsSelectedCommand = null!;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // If the wrapper is already selected, the setter only re-notifies, so a binding
                // that writes false is reset to true. On an unselected wrapper, any assigned value
                // selects it.
                if (_isSelected)
                {
                    RaisePropertyChanged(nameof(IsSelected));
                    return;
                }

                SilentlySetIsSelected(true);
                _setIsSelectedCommand.Execute(this);
            }
        }

        public void SilentlySetIsSelected(bool value)
        {
            _isSelected = value;
            RaisePropertyChanged(nameof(IsSelected));
        }

        public double VegetationCoverage { get; set; }
        /// <summary>
        /// Rounds half away from zero before converting to int. For example, 42.5 displays as
        /// "43%".
        /// </summary>
        public string VegetationCoverageDisplay => $"{(int)Math.Round(VegetationCoverage, MidpointRounding.AwayFromZero)}%";

        public double FieldImageCoverage { get; set; }
        public string FieldImageCoverageDisplay => $"{(int)Math.Round(FieldImageCoverage, MidpointRounding.AwayFromZero)}%";

        /// <summary>
        /// A value of 0 hides the field image coverage.
        /// </summary>
        public bool ShowFieldImageCoverage => FieldImageCoverage != 0;

        public ServerSync_ElnoRex_MapWithCrop_V1 Map { get; set; } = new();

        public string CropGroup { get; set; } = string.Empty;

        public ElnoRexReportMapWrapper(ICommand setIsSelectedCommand)
        {
            _setIsSelectedCommand = setIsSelectedCommand;
        }

        public ElnoRexReportMapWrapper(ServerSync_ElnoRex_MapWithCrop_V1 map, ICommand setIsSelectedCommand)
        {
            Map = map;
            _setIsSelectedCommand = setIsSelectedCommand;
        }
    }
}
