/*
 * Shows the herbicides of the farm's country and keeps a list of the herbicide objects in step
 * with the visible rows. A row's index therefore leads straight to its record. If HerbicideID is
 * set before SetApp, the matching row comes up preselected. Next or a double click writes the pick
 * back and raises the event; with no row selected they do nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CropRecordsClientDB;

namespace DalbeZo.Views
{
	/// <summary>
	/// An overlay of the spray product dialogs listing the herbicides of the farm's country (Canada
	/// when the farm has none). Next takes the picked herbicide into HerbicideID and raises
	/// OnNextButtonPressed; the dialog then hides the overlay.
	/// </summary>
	public class Product_Selector : UserControl
	{
		public delegate void OnNextButtonPressedHandler();

		public event OnNextButtonPressedHandler OnNextButtonPressed;

		private CropRecordsApp _App;
		/// <summary>
		/// Holds the herbicides in row order, so row i of listViewHerbicides is herbicides[i]; both
		/// lists are cleared and filled together to stay aligned.
		/// </summary>
		private readonly List<Herbicide> herbicides = new List<Herbicide>();
		private ListView listViewHerbicides;
		private Button buttonNext;
		private Label labelPickProduct;

		public Guid HerbicideID { get; set; } = Guid.Empty;

		public Product_Selector()
		{
			InitializeComponent();
		}

		public void SetApp(CropRecordsApp App)
		{
			_App = App;
			// A missing farm and a farm with a null country both end up as an empty string, which
			// the next check turns into Canada.
			string country = App.NavigationState.Farm?.Country ?? "";
			if (country == "")
			{
				country = "Canada";
			}

			listViewHerbicides.Items.Clear();
			herbicides.Clear();
			foreach (Herbicide herbicide in Common.Herbicides(App.NavigationState.dbinfo, country))
			{
				herbicides.Add(herbicide);
				ListViewItem item = listViewHerbicides.Items.Add(herbicide.Name);
				item.SubItems.Add(herbicide.HerbicideGroup);
				item.Selected = herbicide.HerbicideID == HerbicideID;
			}
		}

		private void buttonNext_Click(object sender, EventArgs e)
		{
			// MultiSelect is off, so there is at most one selected row; with none, HerbicideID
			// keeps its old value and no event is raised.
			if (listViewHerbicides.SelectedItems.Count > 0)
			{
				HerbicideID = herbicides[listViewHerbicides.SelectedItems[0].Index].HerbicideID;
				OnNextButtonPressed?.Invoke();
			}
		}

		private void InitializeComponent()
		{
			labelPickProduct = new Label();
			listViewHerbicides = new ListView();
			buttonNext = new Button();
			SuspendLayout();
			// 
			// labelPickProduct
			// 
			labelPickProduct.AutoSize = true;
			labelPickProduct.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			labelPickProduct.Location = new Point(3, 12);
			labelPickProduct.Name = "labelPickProduct";
			labelPickProduct.Text = "Pick Product";
			// 
			// listViewHerbicides
			// 
			listViewHerbicides.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			listViewHerbicides.Columns.Add("Product", 250);
			listViewHerbicides.Columns.Add("Group", 100);
			listViewHerbicides.FullRowSelect = true;
			listViewHerbicides.Location = new Point(0, 45);
			listViewHerbicides.MultiSelect = false;
			listViewHerbicides.Name = "listViewHerbicides";
			listViewHerbicides.Size = new Size(219, 72);
			listViewHerbicides.TabIndex = 0;
			listViewHerbicides.UseCompatibleStateImageBehavior = false;
			listViewHerbicides.View = View.Details;
			listViewHerbicides.DoubleClick += new EventHandler(buttonNext_Click);
			// 
			// buttonNext
			// 
			buttonNext.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			buttonNext.Location = new Point(141, 5);
			buttonNext.Name = "buttonNext";
			buttonNext.Size = new Size(75, 34);
			buttonNext.TabIndex = 1;
			buttonNext.Text = "Next";
			buttonNext.Click += new EventHandler(buttonNext_Click);
			// 
			// Product_Selector
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.White;
			Controls.Add(labelPickProduct);
			Controls.Add(listViewHerbicides);
			Controls.Add(buttonNext);
			Name = "Product_Selector";
			Size = new Size(219, 117);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
