/*
 * Lists one farm's fields in a drop-down-only combo box, each shown by name and keyed by its
 * FieldID, under a blank entry keyed by Guid.Empty. Setting FarmID clears the selected field and
 * reloads the fields through Farm_Desktop, which needs dbinfo set first. Setting FieldID selects
 * quietly, while other selection changes raise OnFieldChanged.
 */
using CropRecordsClientDB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DalbeZo.Views.FarmAndFieldPicker
{
    /// <summary>
    /// The toolbar's field list: the fields of FarmID, a blank entry first. Picking one raises
    /// OnFieldChanged; setting FieldID selects it without raising it.
    /// </summary>
    public class FieldSelectorComboBox : ComboBox
    {
        public delegate void OnFieldChangedHandler();
        public event OnFieldChangedHandler OnFieldChanged;

        private Guid _farmID = Guid.Empty;
        private Guid _fieldID = Guid.Empty;
        /// <summary>
        /// While true, selection changes the control makes itself leave _fieldID alone and raise no
        /// event.
        /// </summary>
        private bool _inhibitEvents;

        public FieldSelectorComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DBInfo dbinfo { get; set; }

        /// <summary>
        /// Starts at -1; LoadFields does not read it.
        /// </summary>
        public int CropYear { get; set; } = -1;

        public Guid FarmID
        {
            get { return _farmID; }
            set
            {
                _farmID = value;
                _fieldID = Guid.Empty;
                LoadFields();
            }
        }

        public Guid FieldID
        {
            get { return _fieldID; }
            set
            {
                _inhibitEvents = true;
                SelectedValue = value;
                // Stores the value the list reports as selected, or Guid.Empty when that is not a
                // Guid, so FieldID follows the shown entry.
                _fieldID = SelectedValue is Guid id ? id : Guid.Empty;
                _inhibitEvents = false;
            }
        }

        private void LoadFields()
        {
            _inhibitEvents = true;
            var fields = new List<KeyValuePair<Guid, string>> { new KeyValuePair<Guid, string>(Guid.Empty, "") };
            // Without dbinfo or a farm the list holds only the blank entry.
            if (dbinfo != null && _farmID != Guid.Empty)
            {
                foreach (Field field in new Farm_Desktop(dbinfo, _farmID).Fields())
                    fields.Add(new KeyValuePair<Guid, string>(field.FieldID, field.FieldName));
            }
            DataSource = null;
            DisplayMember = "Value";
            ValueMember = "Key";
            DataSource = fields;
            SelectedValue = Guid.Empty;
            _inhibitEvents = false;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (_inhibitEvents)
                return;
            // Picking the blank entry stores Guid.Empty and still raises OnFieldChanged.
            _fieldID = SelectedValue is Guid id ? id : Guid.Empty;
            OnFieldChanged?.Invoke();
        }
    }
}
