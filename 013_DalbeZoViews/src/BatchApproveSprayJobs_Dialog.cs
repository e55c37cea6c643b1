/*
 * Shows a checklist of a farm's unapproved spray work orders for one crop year and approves the
 * ticked ones. SetFarm must run before the dialog is shown. It works out once whether the current
 * farm contact is a consultant and keeps that in _IsConsultant. That flag picks which jobs are
 * listed and, on OK, which approval flag is set. Each ticked job is then reloaded, flagged and
 * saved in turn.
 */
using System;
using System.Windows.Forms;
using CropRecordsClientDB;

namespace DalbeZo.Views
{
    /// <summary>
    /// Lists the farm's open spray jobs of a crop year that the user has not approved yet; OK
    /// approves the ticked ones, as a consultant or as the farmer, by the user's role on the farm.
    /// </summary>
    public class BatchApproveSprayJobs_Dialog : Form
    {
        private CheckedListBox checkedListBoxJobs;
        private Button buttonOk;
        private Button buttonCancel;
        private Panel panelFooter;
        private bool _IsConsultant;

        public BatchApproveSprayJobs_Dialog()
        {
            InitializeComponent();
        }

        public void SetFarm(CropRecordsApp App, Farm_Desktop farm, int cropYear)
        {
            // The role comes from the navigation state's farm contact, not from the farm passed
            // in.
            _IsConsultant = new FarmContact(App.Data.SelectedClientDeviceUser.dbinfo, App.NavigationState.FarmContactID).IsConsultant;
            checkedListBoxJobs.Items.Clear();
            foreach (FieldWorkOrder fieldWorkOrder in farm.FieldWorkOrdersWithSpray_UnApproved(cropYear, _IsConsultant))
            {
                checkedListBoxJobs.Items.Add(new SprayJobItem(fieldWorkOrder));
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Only ticked items are handled, and each one is saved on its own. If a save throws,
            // the jobs before it stay saved.
            foreach (SprayJobItem item in checkedListBoxJobs.CheckedItems)
            {
                item.FieldWorkOrder.Reload();
                if (_IsConsultant)
                {
                    item.FieldWorkOrder.ApprovedByConsultant = true;
                }
                else
                {
                    item.FieldWorkOrder.ApprovedByFarmer = true;
                }
                item.FieldWorkOrder.Save();
            }
            // OK is returned even when nothing was ticked; the loop then saves nothing.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private class SprayJobItem(FieldWorkOrder fieldWorkOrder)
        {
            public FieldWorkOrder FieldWorkOrder { get; } = fieldWorkOrder;

            public override string ToString() => $"{FieldWorkOrder.WorkOrderDateLocal:d}  {FieldWorkOrder.Description}";
        }

        private void InitializeComponent()
        {
            this.checkedListBoxJobs = new System.Windows.Forms.CheckedListBox();
            this.panelFooter = new System.Windows.Forms.Panel();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkedListBoxJobs
            // 
            this.checkedListBoxJobs.CheckOnClick = true;
            this.checkedListBoxJobs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkedListBoxJobs.Name = "checkedListBoxJobs";
            // 
            // panelFooter
            // 
            this.panelFooter.Controls.Add(this.buttonOk);
            this.panelFooter.Controls.Add(this.buttonCancel);
            this.panelFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFooter.Height = 40;
            this.panelFooter.Name = "panelFooter";
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonOk.Location = new System.Drawing.Point(216, 8);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Text = "Approve";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonCancel.Location = new System.Drawing.Point(297, 8);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // BatchApproveSprayJobs_Dialog
            // 
            this.ClientSize = new System.Drawing.Size(384, 361);
            this.Controls.Add(this.checkedListBoxJobs);
            this.Controls.Add(this.panelFooter);
            this.Name = "BatchApproveSprayJobs_Dialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Approve Spray Jobs";
            this.panelFooter.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
