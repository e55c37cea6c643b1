/*
 * Lists the rates of one herbicide through LoadRates, which runs whenever the app or the herbicide
 * is set. Both must be present before any rows appear, so the two can be set in either order.
 * Rates sit in a list kept in step with the rows. HerbicideRateID preselects a matching row, and
 * Next writes the chosen rate's ID back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CropRecordsClientDB;

namespace DalbeZo.Views
{
	/// <summary>
	/// An overlay of the spray product dialogs listing the recommended rates of the herbicide in
	/// HerbicideID (setting it reloads the list). Next takes the picked rate into HerbicideRateID and
	/// raises OnNextButtonPressed; the dialog then hides the overlay.
	/// </summary>
	public class Rate_Selector : UserControl
	{
		public delegate void OnNextButtonPressedHandler();

		public event OnNextButtonPressedHandler OnNextButtonPressed;

		private CropRecordsApp _App;
		private Guid _HerbicideID = Guid.Empty;
		/// <summary>
		/// Holds the rates in row order, so a selected row's Index picks its HerbicideRate.
		/// </summary>
		private readonly List<HerbicideRate> rates = new List<HerbicideRate>();
		private ListView listViewRates;
		private Button buttonNext;
		private Label labelPickRate;

		public Guid HerbicideRateID { get; set; } = Guid.Empty;

		public Guid HerbicideID
		{
			get { return _HerbicideID; }
			set
			{
				// Every assignment reloads, even when the value is the same, so setting it again
				// also refreshes the list.
				_HerbicideID = value;
				LoadRates();
			}
		}

		public Rate_Selector()
		{
			InitializeComponent();
		}

		public void SetApp(CropRecordsApp App)
		{
			_App = App;
			// Loading here as well means a HerbicideID set before the app still fills the list
			// once the app arrives.
			LoadRates();
		}

		private void LoadRates()
		{
			listViewRates.Items.Clear();
			rates.Clear();
			// Until both the app and a herbicide are known, the list stays empty, and the Next
			// button then does nothing.
			if (_App == null || _HerbicideID == Guid.Empty)
			{
				return;
			}

			foreach (HerbicideRate rate in Herbicide_Manager.HerbicideRates(new Herbicide(_App.NavigationState.dbinfo, _HerbicideID)))
			{
				rates.Add(rate);
				// The first column joins the rate and its unit with a space, so a rate of 2 with a
				// unit U reads "2 U".
				ListViewItem item = listViewRates.Items.Add(rate.Rate.ToString() + " " + rate.HerbicideRateUnit);
				item.SubItems.Add(rate.Formulation);
				item.SubItems.Add(rate.Description);
				item.Selected = rate.HerbicideRateID == HerbicideRateID;
			}
		}

		private void buttonNext_Click(object sender, EventArgs e)
		{
			if (listViewRates.SelectedItems.Count > 0)
			{
				// The selected row's index maps into rates because both lists were filled in the
				// same loop.
				HerbicideRateID = rates[listViewRates.SelectedItems[0].Index].HerbicideRateID;
				OnNextButtonPressed?.Invoke();
			}
		}

		private void InitializeComponent()
		{
			labelPickRate = new Label();
			listViewRates = new ListView();
			buttonNext = new Button();
			SuspendLayout();
			// 
			// labelPickRate
			// 
			labelPickRate.AutoSize = true;
			labelPickRate.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			labelPickRate.Location = new Point(3, 12);
			labelPickRate.Name = "labelPickRate";
			labelPickRate.Text = "Pick Rate";
			// 
			// listViewRates
			// 
			listViewRates.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			listViewRates.Columns.Add("Rate", 120);
			listViewRates.Columns.Add("Formulation", 120);
			listViewRates.Columns.Add("Description", 240);
			listViewRates.FullRowSelect = true;
			listViewRates.Location = new Point(0, 45);
			listViewRates.MultiSelect = false;
			listViewRates.Name = "listViewRates";
			listViewRates.Size = new Size(491, 354);
			listViewRates.TabIndex = 0;
			listViewRates.UseCompatibleStateImageBehavior = false;
			listViewRates.View = View.Details;
			listViewRates.DoubleClick += new EventHandler(buttonNext_Click);
			// 
			// buttonNext
			// 
			buttonNext.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			buttonNext.Location = new Point(413, 5);
			buttonNext.Name = "buttonNext";
			buttonNext.Size = new Size(75, 34);
			buttonNext.TabIndex = 1;
			buttonNext.Text = "Next";
			buttonNext.Click += new EventHandler(buttonNext_Click);
			// 
			// Rate_Selector
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.White;
			Controls.Add(labelPickRate);
			Controls.Add(listViewRates);
			Controls.Add(buttonNext);
			Name = "Rate_Selector";
			Size = new Size(491, 399);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
