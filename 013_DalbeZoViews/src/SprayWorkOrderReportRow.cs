/*
 * Holds one row of the spray work order report: text for field, crop, job date, window, product
 * and rate, plus the IDs linking the row to its planting, work order, product and field. Three
 * checkbox states, for the crop planting, the spray job and the work order product, each start as
 * Hidden. Each state can be read or written either as the enum or as a lowercase string. The enum
 * and string properties of a state share one backing field, so a write through either form is seen
 * by both.
 */
using System;
using System.Data.Common;
using CropRecordsClientDB;

namespace DalbeZo.Views
{
    public class SprayWorkOrderReportRow
    {
        private HideableCheckBoxState _CropPlantingSelectedCheckState = HideableCheckBoxState.Hidden;
        public HideableCheckBoxState CropPlantingSelectedCheckState { get => _CropPlantingSelectedCheckState; set => _CropPlantingSelectedCheckState = value; }
        /// <summary>
        /// Maps the state to "checked", "unchecked" or "hidden"; an enum value outside those three
        /// yields an empty string.
        /// </summary>
        public string CropPlantingSelectedString { get
            {
                string tmp = "";
                switch (_CropPlantingSelectedCheckState)
                {
                    case HideableCheckBoxState.Checked:
                        tmp = "checked";
                        break;
                    case HideableCheckBoxState.UnChecked:
                        tmp = "unchecked";
                        break;
                    case HideableCheckBoxState.Hidden:
                        tmp = "hidden";
                        break;
                }
                return tmp;
            }
            set
            {
                // Only those three exact lowercase words change the state. Anything else,
                // including "Checked" or null, leaves the current state as it was.
                switch (value)
                {
                    case "checked":
                        _CropPlantingSelectedCheckState = HideableCheckBoxState.Checked;
                        break;
                    case "unchecked":
                        _CropPlantingSelectedCheckState = HideableCheckBoxState.UnChecked;
                        break;
                    case "hidden":
                        _CropPlantingSelectedCheckState = HideableCheckBoxState.Hidden;
                        break;
                }
            }
        }
        private HideableCheckBoxState _SprayJobSelectedState = HideableCheckBoxState.Hidden;
        public HideableCheckBoxState SprayJobSelectedState { get => _SprayJobSelectedState; set => _SprayJobSelectedState = value; }
        /// <summary>
        /// Uses the same string mapping and rules as the crop planting pair, applied to the spray
        /// job state.
        /// </summary>
        public string SprayJobSelectedString
        {
            get
            {
                string tmp = "";
                switch (_SprayJobSelectedState)
                {
                    case HideableCheckBoxState.Checked:
                        tmp = "checked";
                        break;
                    case HideableCheckBoxState.UnChecked:
                        tmp = "unchecked";
                        break;
                    case HideableCheckBoxState.Hidden:
                        tmp = "hidden";
                        break;
                }
                return tmp;
            }
            set
            {
                switch (value)
                {
                    case "checked":
                        _SprayJobSelectedState = HideableCheckBoxState.Checked;
                        break;
                    case "unchecked":
                        _SprayJobSelectedState = HideableCheckBoxState.UnChecked;
                        break;
                    case "hidden":
                        _SprayJobSelectedState = HideableCheckBoxState.Hidden;
                        break;
                }
            }
        }
        private HideableCheckBoxState _FieldWorkOrderProductSelectedState = HideableCheckBoxState.Hidden;
        public HideableCheckBoxState FieldWorkOrderProductSelectedState { get => _FieldWorkOrderProductSelectedState; set => _FieldWorkOrderProductSelectedState = value; }
        /// <summary>
        /// The same string mapping again, applied to the work order product state.
        /// </summary>
        public string FieldWorkOrderProductSelectedString
        {
            get
            {
                string tmp = "";
                switch (_FieldWorkOrderProductSelectedState)
                {
                    case HideableCheckBoxState.Checked:
                        tmp = "checked";
                        break;
                    case HideableCheckBoxState.UnChecked:
                        tmp = "unchecked";
                        break;
                    case HideableCheckBoxState.Hidden:
                        tmp = "hidden";
                        break;
                }
                return tmp;
            }
            set
            {
                switch (value)
                {
                    case "checked":
                        _FieldWorkOrderProductSelectedState = HideableCheckBoxState.Checked;
                        break;
                    case "unchecked":
                        _FieldWorkOrderProductSelectedState = HideableCheckBoxState.UnChecked;
                        break;
                    case "hidden":
                        _FieldWorkOrderProductSelectedState = HideableCheckBoxState.Hidden;
                        break;
                }
            }
        }
        public bool Hidden { get; set; }
        public bool FirstOfFieldWorkOrderProduct { get; set; }

        /// <summary>
        /// The text columns start as empty strings rather than null, so readers of a new row get ""
        /// until values are assigned.
        /// </summary>
        public string FieldName { get; set; } = "";
        public string Crop { get; set; } = "";
        public string SprayJobDateSaved { get; set; } = "";
        public string SprayJobDate { get; set; } = "";
        public string WindowSaved { get; set; } = "";
        public string Window { get; set; } = "";
        public string Product { get; set; } = "";
        public string Rate { get; set; } = "";
        /// <summary>
        /// These IDs start as Guid.Empty until a caller assigns them.
        /// </summary>
        public Guid CropPlantingID { get; set; } = Guid.Empty;
        public Guid FieldWorkOrderID { get; set; } = Guid.Empty;
        public Guid FieldWorkOrderProductID { get; set; } = Guid.Empty;
        public Guid FieldID { get; set; } = Guid.Empty;
        public Guid SprayReportWorkOrderID { get; set; } = Guid.Empty;
        /// <summary>
        /// Unlike the other IDs, this one gets a new random Guid for each row. Two rows share a
        /// group value only if a caller copies it from one to the other.
        /// </summary>
        public Guid CropPlantingGroupID { get; set; } = Guid.NewGuid();
    }
}
