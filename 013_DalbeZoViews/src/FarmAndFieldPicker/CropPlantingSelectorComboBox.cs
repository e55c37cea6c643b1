/*
 * Lists one farm's crop plantings for one crop year in a drop-down-only combo box, each shown by
 * its planting description and keyed by its ID, under a blank entry keyed by Guid.Empty. Setting
 * FarmID or CropYear reloads the list from the database through Farm_Desktop and clears the
 * selection, so dbinfo must be set first or the list holds only the blank entry. Setting
 * CropPlantingID selects quietly, while other selection changes raise OnCropPlantingChanged.
 */
using CropRecordsClientDB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DalbeZo.Views.FarmAndFieldPicker
{
    /// <summary>
    /// The toolbar's crop planting list: the plantings of FarmID in CropYear, a blank entry first.
    /// Picking one raises OnCropPlantingChanged; setting CropPlantingID selects it without raising
    /// it. FieldID is the field of the selected planting.
    /// </summary>
    public class CropPlantingSelectorComboBox : ComboBox
    {
        public delegate void OnCropPlantingChangedHandler();
        public event OnCropPlantingChangedHandler OnCropPlantingChanged;

        private Guid _farmID = Guid.Empty;
        private int _cropYear = DateTime.Now.Year;
        private Guid _cropPlantingID = Guid.Empty;
        private List<CropPlanting> _cropPlantings = new List<CropPlanting>();
        /// <summary>
        /// Set while the control changes its own selection, so OnSelectedIndexChanged neither
        /// updates _cropPlantingID nor raises the event.
        /// </summary>
        private bool _inhibitEvents;

        public CropPlantingSelectorComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DBInfo dbinfo { get; set; }

        public Guid FarmID
        {
            get { return _farmID; }
            set
            {
                _farmID = value;
                LoadCropPlantings();
            }
        }

        public int CropYear
        {
            get { return _cropYear; }
            set
            {
                _cropYear = value;
                LoadCropPlantings();
            }
        }

        public Guid CropPlantingID
        {
            get { return _cropPlantingID; }
            set
            {
                _inhibitEvents = true;
                SelectedValue = value;
                // Stores the value the list reports as selected, or Guid.Empty when that is not a
                // Guid, so the stored ID follows the shown entry.
                _cropPlantingID = SelectedValue is Guid id ? id : Guid.Empty;
                _inhibitEvents = false;
            }
        }

        public Guid FieldID
        {
            // Looks the selected planting up in the last loaded list; Guid.Empty when nothing or
            // the blank entry is selected.
            get { return _cropPlantings.FirstOrDefault(t => t.CropPlantingID == _cropPlantingID)?.FieldID ?? Guid.Empty; }
        }

        private void LoadCropPlantings()
        {
            _inhibitEvents = true;
            // Cleared first, so FieldID reports Guid.Empty after every reload, even when the same
            // planting is listed again.
            _cropPlantingID = Guid.Empty;
            _cropPlantings = dbinfo != null && _farmID != Guid.Empty
                ? new Farm_Desktop(dbinfo, _farmID).GetCropPlantingsForCropYear(_cropYear)
                : new List<CropPlanting>();
            var items = new List<KeyValuePair<Guid, string>> { new KeyValuePair<Guid, string>(Guid.Empty, "") };
            foreach (CropPlanting cropPlanting in _cropPlantings)
                items.Add(new KeyValuePair<Guid, string>(cropPlanting.CropPlantingID, cropPlanting.PlantingDescription));
            // The old source is detached before the members are set and the new list bound.
            DataSource = null;
            DisplayMember = "Value";
            ValueMember = "Key";
            DataSource = items;
            // Starts on the blank entry; _inhibitEvents keeps this and the rebinding from raising
            // OnCropPlantingChanged.
            SelectedValue = Guid.Empty;
            _inhibitEvents = false;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (_inhibitEvents)
                return;
            // Picking the blank entry stores Guid.Empty and still raises the event.
            _cropPlantingID = SelectedValue is Guid id ? id : Guid.Empty;
            OnCropPlantingChanged?.Invoke();
        }
    }
}
