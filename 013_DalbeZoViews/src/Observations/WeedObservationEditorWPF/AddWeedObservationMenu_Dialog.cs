/*
 * Shows a small WinForms menu that offers three ways to add a weed observation and reports the
 * choice through Status. Status starts as Cancelled and changes only when an item is
 * double-clicked, so closing the dialog any other way leaves Cancelled. The double-click handler
 * matches the item's text against the labels set in InitializeComponent, so renaming a label there
 * needs the same change here.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace DalbeZo.Views.Observations.WeedObservationEditorWPF
{
    public partial class AddWeedObservationMenu_Dialog : Form
    {

        [
       DefaultValue(AddWeedObservationMenuDialogResult.Cancelled),
       DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
       Description("Gets or sets the dialog result status"),
   ]
        public AddWeedObservationMenuDialogResult Status { get; set; }
        public AddWeedObservationMenu_Dialog()
        {
            this.StartPosition = FormStartPosition.CenterParent;
            InitializeComponent();
            // The DefaultValue attribute only informs the designer, so the starting value is
            // assigned here, after InitializeComponent.
            Status = AddWeedObservationMenuDialogResult.Cancelled;
        }
        private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }
        private void listView1_DoubleClick(object sender, System.EventArgs e)
        {
            if (this.listView1.SelectedItems.Count > 0)
            {
                ListViewItem selecteditem = this.listView1.SelectedItems[0];
                if (selecteditem.Text == "Create New")
                {
                    Status = AddWeedObservationMenuDialogResult.AddNew;
                }
                else if (selecteditem.Text == "Copy Existing")
                {
                    Status = AddWeedObservationMenuDialogResult.CopyAsNew;
                }
                else if (selecteditem.Text == "Pick Existing")
                {
                    Status = AddWeedObservationMenuDialogResult.AttachExisting;
                }
                // Closes after any double-click with a selection. Text that matches no label
                // closes the dialog with Status unchanged.
                this.Close();

            }
        }

        private void listView1_Click(object sender, System.EventArgs e)
        {

        }
    }
}
