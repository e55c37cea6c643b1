/*
 * Wraps one Blend as a selectable list row. The row copies the blend's ID and description for
 * binding and sorts alphabetically by description.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;

namespace DalbeZo.Views.FarmView.FarmBlends {
    public class FarmBlendRow_ViewModel : ViewModelBase, IComparable<FarmBlendRow_ViewModel> {
        public Guid BlendID = Guid.Empty;
        string description = "";
        public override Guid ID => BlendID;


        /// <summary>
        /// Kept so that Reload can refresh the same Blend object in place.
        /// </summary>
        public Blend blend;

        public string Description {
            get { return description; }
            set {
                description = value;
                RaisePropertyChanged("Description");
            }
        }

        bool isSelected = false;
        public bool IsSelected { get { return isSelected; } set { isSelected = value; RaisePropertyChanged("IsSelected"); } }


        public FarmBlendRow_ViewModel() {
        }

        /// <summary>
        /// Must run before Reload, which reuses the app and blend stored here; it also raises
        /// Description's change notice through the setter.
        /// </summary>
        public void SetBlend(CropRecordsApp app, Blend blend) {
            this.App = app;
            this.blend = blend;
            this.BlendID = blend.BlendID;
            this.Description = blend.Description;
        }

        /// <summary>
        /// Ordinal rules follow string.CompareTo, so rows sort by description text alone.
        /// </summary>
        public int CompareTo(FarmBlendRow_ViewModel? other) {
            return description.CompareTo(other.Description);
        }

        /// <summary>
        /// Re-reads the stored blend, then copies its fresh values back through SetBlend.
        /// </summary>
        internal void Reload() {
            blend.Reload();
            SetBlend(App, blend);
        }
    }
}
