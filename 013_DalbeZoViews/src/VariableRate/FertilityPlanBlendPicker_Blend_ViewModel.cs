/*
 * Item view model for one row in the blend picker. A row is built from one of two sources:
 * SetFertilityPlanBlend for a blend already on the plan, or SetBlend for a farm blend not yet on
 * it. Both fill Description. IsSelected records whether the row is checked, and the picker's
 * commands read it.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.VariableRate
{
    using CropRecordsClientDB;
    using CropRecordsWPF;

    [SRDITransient]
    public class FertilityPlanBlendPicker_Blend_ViewModel : ViewModelBase
    {
        public FertilityPlanBlendPicker_Blend_ViewModel()
        {

        }

        public FertilityPlanBlend FertilityPlanBlend { get; set; }
        public Blend Blend { get; set; }
        public string Description
        {
            get
            {
                return this._description;
            }
            set
            {
                _description = value;
                RaisePropertyChanged("Description");
            }
        }
        private string _description = "";
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }
        private bool _isSelected = false;
        /// <summary>
        /// Only FertilityPlanBlend and Description change here. Blend is left as it was. If the
        /// plan blend or its Blend is null, Description becomes an empty string.
        /// </summary>
        public void SetFertilityPlanBlend(FertilityPlanBlend fertilityPlanBlend)
        {
            this.FertilityPlanBlend = fertilityPlanBlend;
            Description = fertilityPlanBlend?.Blend?.Description ?? "";
        }
        /// <summary>
        /// Only Blend and Description change. FertilityPlanBlend keeps its old value, which is null
        /// on a fresh instance.
        /// </summary>
        public void SetBlend(Blend blend)
        {
            this.Blend = blend;
            Description = blend?.Description ?? "";
        }
    }
}
