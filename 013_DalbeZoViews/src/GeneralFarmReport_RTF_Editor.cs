/*
 * Edits the general farm report's text in a rich text box and tracks unsaved edits in NeedsSaved.
 * SetReportText loads RTF or plain text without marking it edited; later typing sets NeedsSaved.
 * Save, from the toolbar button or a caller, clears it and hands the RTF and plain text to
 * OnSaveClicked.
 */
using System;
using System.Windows.Forms;

namespace DalbeZo.Views
{
    /// <summary>
    /// The general farm report's text editor: a rich text box with a Save button. Save hands the
    /// text, as RTF and as plain text, to OnSaveClicked.
    /// </summary>
    public class GeneralFarmReport_RTF_Editor : UserControl
    {
        public delegate void OnSavedClickedHandler(string RTFString, string RTFText);
        public event OnSavedClickedHandler OnSaveClicked;

        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonSave;
        private RichTextBox richTextBox1;
        /// <summary>
        /// Set while SetReportText fills the box, so its TextChanged events do not count as edits.
        /// </summary>
        private bool _InhibitEvents = false;

        /// <summary>
        /// True once the text was edited since it was set or saved.
        /// </summary>
        public bool NeedsSaved { get; set; }

        public GeneralFarmReport_RTF_Editor()
        {
            InitializeComponent();
        }

        public void SetReportText(string reportText)
        {
            _InhibitEvents = true;
            // Text starting with the RTF header is loaded as RTF; anything else, null included, is
            // loaded as plain text.
            if (reportText != null && reportText.StartsWith(@"{\rtf"))
            {
                richTextBox1.Rtf = reportText;
            }
            else
            {
                richTextBox1.Text = reportText ?? "";
            }
            NeedsSaved = false;
            _InhibitEvents = false;
        }

        public void Save()
        {
            // Cleared before the handlers run, so it stays cleared even if a handler throws.
            NeedsSaved = false;
            OnSaveClicked?.Invoke(richTextBox1.Rtf, richTextBox1.Text);
        }

        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void richTextBox1_TextChanged(object sender, EventArgs e)
        {
            if (!_InhibitEvents)
            {
                NeedsSaved = true;
            }
        }

        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSave = new System.Windows.Forms.ToolStripButton();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toolStripButtonSave });
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButtonSave
            // 
            this.toolStripButtonSave.Name = "toolStripButtonSave";
            this.toolStripButtonSave.Text = "Save";
            this.toolStripButtonSave.Click += new System.EventHandler(this.toolStripButtonSave_Click);
            // 
            // richTextBox1
            // 
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.TextChanged += new System.EventHandler(this.richTextBox1_TextChanged);
            // 
            // GeneralFarmReport_RTF_Editor
            // 
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "GeneralFarmReport_RTF_Editor";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
