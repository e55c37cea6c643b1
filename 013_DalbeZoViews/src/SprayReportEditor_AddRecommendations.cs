/*
 * A dialog that lists spray work-order report rows in a grid and lets the user tick rows before
 * pressing Add or Cancel. Two image columns, at indices 0 and 3, act as checkboxes: their cells
 * hold the strings "checked" or "unchecked", and CellFormatting turns those strings into checkbox
 * images. Clicking a cell flips one row, and the header checkboxes laid over the grid flip every
 * row at once. Callers construct the form, call SetSprayReport, show it, and after an OK result
 * read the ticked rows from FieldsAvailable_GetSelectedCropPlantings or
 * FieldsAvailable_GetSelectedFieldWorkOrders, which filter RowsAvailable by their check-state
 * properties rather than by the grid cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsClientDB;
using System.Windows.Forms;
using DalbeZo.Properties;

namespace DalbeZo.Views
{
    public partial class SprayReportEditor_AddRecommendations : Form
    {
        /// <summary>
        /// Set only by SetSprayReport, together with _farm.
        /// </summary>
        CropRecordsApp _App;

        Farm_Desktop _farm;

        /// <summary>
        /// Both are added as child controls of the grid in
        /// InitializesprayReportDataGridRecommendationsAvailable. The first sits at a fixed spot
        /// over column 0. The second follows the header of column 3 and is moved whenever that
        /// column's position can change.
        /// </summary>
        CheckBox _FieldsAvailableFieldColumnCheckBox;
        CheckBox _FieldWorkOrdersAvailableCheckBox;

        /// <summary>
        /// True while SetSprayReport refreshes, so that the header CheckedChanged handlers do not
        /// bulk-change rows during loading.
        /// </summary>
        bool _InhibitEvents = false;

        private System.ComponentModel.IContainer components;
        private Panel panelBottom;
        private Panel panel1;
        private Button buttonCancel;
        private Button buttonAdd;
        private SprayReportDataGrid sprayReportDataGridRecommendationsAvailable;
        private DataGridViewImageColumn dataGridViewImageColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewImageColumn dataGridViewImageColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private CheckBox checkBoxIncludeRecommendationsOnDeletedReports;

        /// <summary>
        /// The header checkboxes are created after InitializeComponent because they need the grid
        /// and the display rectangle of column 3 to exist.
        /// </summary>
        public SprayReportEditor_AddRecommendations()
        {
            StartPosition = FormStartPosition.CenterParent;
            InitializeComponent();
            InitializesprayReportDataGridRecommendationsAvailable();
        }

        /// <summary>
        /// The designer serializes the contents of the list rather than replacing the list
        /// reference.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public List<SprayWorkOrderReportRow> RowsAvailable
        {
            get { return _RowsAvailable; }
            set { _RowsAvailable = value; }
        }

        /// <summary>
        /// Starts as an empty list, so the selection getters return empty lists until rows are
        /// supplied.
        /// </summary>
        List<SprayWorkOrderReportRow> _RowsAvailable = new List<SprayWorkOrderReportRow>();

        /// <summary>
        /// Expected after construction and before the form is shown; _InhibitEvents is cleared only
        /// after the refresh returns.
        /// </summary>
        public void SetSprayReport(CropRecordsApp App, Farm_Desktop farm)
        {
            _InhibitEvents = true;

            _App = App;
            _farm = farm;

            RefreshAvailableRecommendations();

            _InhibitEvents = false;
        }

        /// <summary>
        /// The column 3 checkbox is placed 4 pixels right of that column's header rectangle; for
        /// example, a header starting at x=380 puts it at x=384. The resize and formatting handlers
        /// later use an offset of 5.
        /// </summary>
        public void InitializesprayReportDataGridRecommendationsAvailable()
        {
            _FieldsAvailableFieldColumnCheckBox = new CheckBox();
            _FieldsAvailableFieldColumnCheckBox.Size = new System.Drawing.Size(18, 18);
            _FieldsAvailableFieldColumnCheckBox.Location = new System.Drawing.Point(4, 3);
            _FieldsAvailableFieldColumnCheckBox.CheckedChanged += _FieldsAvailableFieldColumnCheckBox_CheckedChanged;

            this.sprayReportDataGridRecommendationsAvailable.Controls.Add(_FieldsAvailableFieldColumnCheckBox);

            _FieldWorkOrdersAvailableCheckBox = new CheckBox();
            var rectF = this.sprayReportDataGridRecommendationsAvailable.GetCellDisplayRectangle(3, -1, true);
            _FieldWorkOrdersAvailableCheckBox.Size = new System.Drawing.Size(18, 18);
            _FieldWorkOrdersAvailableCheckBox.Location = new System.Drawing.Point(rectF.Left + 4, 3);
            _FieldWorkOrdersAvailableCheckBox.CheckedChanged += _FieldWorkOrdersAvailableCheckBox_CheckedChanged;

            this.sprayReportDataGridRecommendationsAvailable.Controls.Add(_FieldWorkOrdersAvailableCheckBox);
        }

        private void _FieldsAvailableFieldColumnCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_InhibitEvents == false)
                SelectOrDeselectAllFieldsAvailable(_FieldsAvailableFieldColumnCheckBox.Checked);
        }

        private void _FieldWorkOrdersAvailableCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_InhibitEvents == false)
                SelectOrDeselectAllWorkOrdersAvailable(_FieldWorkOrdersAvailableCheckBox.Checked);
        }

        /// <summary>
        /// Only "checked" and "unchecked" values in column 0 change; any other string is left as it
        /// is. With SelectAll false, "checked" becomes "unchecked", and the second test then
        /// matches but does nothing. With SelectAll true, only the second test acts.
        /// </summary>
        private void SelectOrDeselectAllFieldsAvailable(bool SelectAll)
        {
            foreach (DataGridViewRow row in this.sprayReportDataGridRecommendationsAvailable.Rows)
            {
                if (row.Cells[0].Value.ToString() == "checked" && !SelectAll)
                    row.Cells[0].Value = "unchecked";

                if (row.Cells[0].Value.ToString() == "unchecked")
                {
                    if (SelectAll)
                        row.Cells[0].Value = "checked";
                }
            }
        }

        /// <summary>
        /// The same rule as SelectOrDeselectAllFieldsAvailable, applied to the work-order column at
        /// index 3.
        /// </summary>
        private void SelectOrDeselectAllWorkOrdersAvailable(bool SelectAll)
        {
            foreach (DataGridViewRow row in this.sprayReportDataGridRecommendationsAvailable.Rows)
            {
                if (row.Cells[3].Value.ToString() == "checked" && !SelectAll)
                    row.Cells[3].Value = "unchecked";

                if (row.Cells[3].Value.ToString() == "unchecked")
                {
                    if (SelectAll)
                        row.Cells[3].Value = "checked";
                }
            }
        }

        /// <summary>
        /// The caller checks DialogResult.OK before reading the selections.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Keeps the header checkbox over column 3 after a resize. The null check matters because
        /// InitializeComponent sets column widths after this handler is wired, before the checkbox
        /// exists.
        /// </summary>
        private void sprayReportDataGridRecommendationsAvailable_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            var rectF = this.sprayReportDataGridRecommendationsAvailable.GetCellDisplayRectangle(3, -1, true);
            if (_FieldWorkOrdersAvailableCheckBox != null)
                _FieldWorkOrdersAvailableCheckBox.Location = new System.Drawing.Point(rectF.Left + 5, 3);
        }

        /// <summary>
        /// Header clicks have RowIndex -1 and are ignored. Only image columns toggle, and a null
        /// value or any string other than the two states stays unchanged.
        /// </summary>
        private void sprayReportDataGridRecommendationsAvailable_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            if (sprayReportDataGridRecommendationsAvailable.Columns[e.ColumnIndex] is DataGridViewImageColumn)
            {
                var cell = sprayReportDataGridRecommendationsAvailable.Rows[e.RowIndex].Cells[e.ColumnIndex];

                if (cell.Value == null)
                    return;

                if (cell.Value.ToString() == "checked")
                {
                    cell.Value = "unchecked";
                    return;
                }

                if (cell.Value.ToString() == "unchecked")
                {
                    cell.Value = "checked";
                    return;
                }
            }
        }

        /// <summary>
        /// Formatting row 0, column 3 also repositions the column 3 header checkbox, so it follows
        /// layout changes such as scrolling.
        /// </summary>
        private void sprayReportDataGridRecommendationsAvailable_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex == 0 & e.ColumnIndex == 3)
            {
                var rectF = this.sprayReportDataGridRecommendationsAvailable.GetCellDisplayRectangle(3, -1, true);
                if (_FieldWorkOrdersAvailableCheckBox != null)
                    _FieldWorkOrdersAvailableCheckBox.Location = new System.Drawing.Point(rectF.Left + 5, 3);
            }

            // The string state is swapped for an image only in the displayed value; the cell value
            // stays a string, which CellClick and the select-all methods compare against.
            if (e.RowIndex >= 0 && sprayReportDataGridRecommendationsAvailable.Columns[e.ColumnIndex] is DataGridViewImageColumn)
            {
                if (e.Value != null)
                {
                    if (e.Value.ToString() == "checked")
                        e.Value = Resources.checkbox_checked;
                    else if (e.Value.ToString() == "unchecked")
                        e.Value = Resources.checkbox_unchecked;
                    else
                        e.Value = Resources.checkbox_invisible;
                }
                else
                {
                    e.Value = Resources.checkbox_invisible;
                }
            }

            // In a row with a non-empty value in column 1, every column from index 1 onward is
            // drawn in bold white on dark slate gray; column 0 keeps its default style.
            if (e.RowIndex >= 0)
            {
                if (e.ColumnIndex >= 1)
                {
                    var value = sprayReportDataGridRecommendationsAvailable.Rows[e.RowIndex].Cells[1].Value;

                    if (value != null && value.ToString() != "")
                    {
                        e.CellStyle.BackColor = System.Drawing.Color.DarkSlateGray;
                        e.CellStyle.ForeColor = System.Drawing.Color.White;
                        e.CellStyle.Font = new System.Drawing.Font(e.CellStyle.Font, System.Drawing.FontStyle.Bold);
                    }
                }
            }
        }

        /// <summary>
        /// Runs each time the grid becomes visible and hides rows whose bound item is marked
        /// Hidden. It never makes rows visible again, and the cast assumes every row is bound to a
        /// SprayWorkOrderReportRow.
        /// </summary>
        private void sprayReportDataGridRecommendationsAvailable_VisibleChanged(object sender, EventArgs e)
        {
            if (sprayReportDataGridRecommendationsAvailable.Visible)
            {
                foreach (DataGridViewRow row in this.sprayReportDataGridRecommendationsAvailable.Rows)
                {
                    if (((SprayWorkOrderReportRow)row.DataBoundItem).Hidden)
                        row.Visible = false;
                }
            }
        }

        /// <summary>
        /// Reads the bound objects' CropPlantingSelectedCheckState, not the "checked" strings in
        /// the grid cells.
        /// </summary>
        public List<SprayWorkOrderReportRow> FieldsAvailable_GetSelectedCropPlantings()
        {
            return _RowsAvailable.Where(row => row.CropPlantingSelectedCheckState == HideableCheckBoxState.Checked).ToList();
        }

        public List<SprayWorkOrderReportRow> FieldsAvailable_GetSelectedFieldWorkOrders()
        {
            return _RowsAvailable.Where(row => row.SprayJobSelectedState == HideableCheckBoxState.Checked).ToList();
        }

        /// <summary>
        /// Refreshes on every toggle; unlike the header checkbox handlers, it is not gated by
        /// _InhibitEvents.
        /// </summary>
        private void checkBoxIncludeRecommendationsOnDeletedReports_CheckedChanged(object sender, EventArgs e)
        {
            RefreshAvailableRecommendations();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of the columns in AddRange fixes the indices used elsewhere: 0 for the
        /// crop-planting checkbox, 1 for FieldName, and 3 for the spray-job checkbox. GroupColumns
        /// is read from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SprayReportEditor_AddRecommendations));
            this.panelBottom = new Panel();
            this.panel1 = new Panel();
            this.buttonCancel = new Button();
            this.buttonAdd = new Button();
            this.sprayReportDataGridRecommendationsAvailable = new SprayReportDataGrid();
            this.dataGridViewImageColumn1 = new DataGridViewImageColumn();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridViewImageColumn2 = new DataGridViewImageColumn();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new DataGridViewTextBoxColumn();
            this.checkBoxIncludeRecommendationsOnDeletedReports = new CheckBox();
            this.panelBottom.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprayReportDataGridRecommendationsAvailable)).BeginInit();
            this.SuspendLayout();
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.checkBoxIncludeRecommendationsOnDeletedReports);
            this.panelBottom.Controls.Add(this.panel1);
            this.panelBottom.Dock = DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 416);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(1014, 60);
            this.panelBottom.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.None;
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.buttonAdd);
            this.panel1.Location = new System.Drawing.Point(398, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(219, 49);
            this.panel1.TabIndex = 0;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(123, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(93, 43);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(3, 3);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(93, 43);
            this.buttonAdd.TabIndex = 0;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);
            // 
            // sprayReportDataGridRecommendationsAvailable
            // 
            this.sprayReportDataGridRecommendationsAvailable.AllowUserToAddRows = false;
            this.sprayReportDataGridRecommendationsAvailable.AllowUserToDeleteRows = false;
            this.sprayReportDataGridRecommendationsAvailable.AllowUserToResizeRows = false;
            this.sprayReportDataGridRecommendationsAvailable.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.sprayReportDataGridRecommendationsAvailable.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sprayReportDataGridRecommendationsAvailable.Columns.AddRange(new DataGridViewColumn[] {
            this.dataGridViewImageColumn1,
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewImageColumn2,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4,
            this.dataGridViewTextBoxColumn5,
            this.dataGridViewTextBoxColumn6});
            this.sprayReportDataGridRecommendationsAvailable.Dock = DockStyle.Fill;
            this.sprayReportDataGridRecommendationsAvailable.EditMode = DataGridViewEditMode.EditOnEnter;
            this.sprayReportDataGridRecommendationsAvailable.GroupColumns = ((List<int>)(resources.GetObject("sprayReportDataGridRecommendationsAvailable.GroupColumns")));
            this.sprayReportDataGridRecommendationsAvailable.Location = new System.Drawing.Point(0, 0);
            this.sprayReportDataGridRecommendationsAvailable.Name = "sprayReportDataGridRecommendationsAvailable";
            this.sprayReportDataGridRecommendationsAvailable.RowHeadersVisible = false;
            this.sprayReportDataGridRecommendationsAvailable.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.sprayReportDataGridRecommendationsAvailable.Size = new System.Drawing.Size(1014, 416);
            this.sprayReportDataGridRecommendationsAvailable.TabIndex = 39;
            this.sprayReportDataGridRecommendationsAvailable.CellClick += new DataGridViewCellEventHandler(this.sprayReportDataGridRecommendationsAvailable_CellClick);
            this.sprayReportDataGridRecommendationsAvailable.CellFormatting += new DataGridViewCellFormattingEventHandler(this.sprayReportDataGridRecommendationsAvailable_CellFormatting);
            this.sprayReportDataGridRecommendationsAvailable.ColumnWidthChanged += new DataGridViewColumnEventHandler(this.sprayReportDataGridRecommendationsAvailable_ColumnWidthChanged);
            this.sprayReportDataGridRecommendationsAvailable.VisibleChanged += new EventHandler(this.sprayReportDataGridRecommendationsAvailable_VisibleChanged);
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.DataPropertyName = "CropPlantingSelectedString";
            this.dataGridViewImageColumn1.HeaderText = "";
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.Resizable = DataGridViewTriState.True;
            this.dataGridViewImageColumn1.Width = 20;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "FieldName";
            this.dataGridViewTextBoxColumn1.HeaderText = "Field";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 180;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "Crop";
            this.dataGridViewTextBoxColumn2.HeaderText = "Crop";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.Width = 180;
            // 
            // dataGridViewImageColumn2
            // 
            this.dataGridViewImageColumn2.DataPropertyName = "SprayJobSelectedString";
            this.dataGridViewImageColumn2.HeaderText = "";
            this.dataGridViewImageColumn2.Name = "dataGridViewImageColumn2";
            this.dataGridViewImageColumn2.Resizable = DataGridViewTriState.True;
            this.dataGridViewImageColumn2.Width = 20;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "SprayJobDate";
            this.dataGridViewTextBoxColumn3.HeaderText = "Spray Job Date";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn3.Width = 140;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "Window";
            this.dataGridViewTextBoxColumn4.HeaderText = "Window";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn4.Width = 160;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.DataPropertyName = "Product";
            this.dataGridViewTextBoxColumn5.HeaderText = "Product";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn5.Width = 140;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.DataPropertyName = "Rate";
            this.dataGridViewTextBoxColumn6.HeaderText = "Rate";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            this.dataGridViewTextBoxColumn6.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn6.Width = 120;
            // 
            // checkBoxIncludeRecommendationsOnDeletedReports
            // 
            this.checkBoxIncludeRecommendationsOnDeletedReports.AutoSize = true;
            this.checkBoxIncludeRecommendationsOnDeletedReports.Location = new System.Drawing.Point(13, 9);
            this.checkBoxIncludeRecommendationsOnDeletedReports.Name = "checkBoxIncludeRecommendationsOnDeletedReports";
            this.checkBoxIncludeRecommendationsOnDeletedReports.Size = new System.Drawing.Size(249, 17);
            this.checkBoxIncludeRecommendationsOnDeletedReports.TabIndex = 1;
            this.checkBoxIncludeRecommendationsOnDeletedReports.Text = "Include Recommendations On Deleted Reports";
            this.checkBoxIncludeRecommendationsOnDeletedReports.UseVisualStyleBackColor = true;
            this.checkBoxIncludeRecommendationsOnDeletedReports.CheckedChanged += new EventHandler(this.checkBoxIncludeRecommendationsOnDeletedReports_CheckedChanged);
            // 
            // SprayReportEditor_AddRecommendations
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1014, 476);
            this.Controls.Add(this.sprayReportDataGridRecommendationsAvailable);
            this.Controls.Add(this.panelBottom);
            this.Name = "SprayReportEditor_AddRecommendations";
            this.Text = "Add Recommendations";
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sprayReportDataGridRecommendationsAvailable)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
