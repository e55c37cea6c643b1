using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

/*
  This control allows the user to select some combination of farm, field, and crop planting.
 */

namespace DalbeZo.Views.FarmAndFieldPicker
{
	public partial class FarmAndFieldPicker : System.Windows.Forms.UserControl
	{
		// --- public functions and subroutines ---
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CropRecordsApp App
		{
			get
			{
				return _App;
			}

			set
			{
				_App = value;
				SubscribeToEvents();
			}
		}

		public void SubscribeToEvents()
		{
			_App.NavigationState.FarmAndFieldPickerModeChanged += NavigationState_FarmAndFieldPickerModeChanged;
			_App.NavigationState.StateChanged += NavigationState_StateChanged;

			// now update the controls to the new values
			SelectionMode = App.NavigationState.FarmAndFieldPickerMode;
			ClientDeviceUser = App.NavigationState.ClientDeviceUser;
			FarmID = App.NavigationState.FarmID;
			FieldID = App.NavigationState.FieldID;
			CropPlantingID = App.NavigationState.CropPlantingID;
		}

		private void RefreshData()
		{
			// The control can be laid out before App is assigned, for example from the designer.
			// In that case there is nothing to read.
			if (App is null)
			{
				return;
			}

			if (App.NavigationState is null)
			{
				return;
			}


			ClientDeviceUser = App.NavigationState.ClientDeviceUser;
			FarmID = App.NavigationState.FarmID;
			FieldID = App.NavigationState.FieldID;
			CropPlantingID = App.NavigationState.CropPlantingID;
		}

		private void NavigationState_StateChanged()
		{
			if (IgnoreNavigationStateEvents)
			{
				return;
			}

			if (App is null)
			{
				return;
			}

			if (App.NavigationState is null)
			{
				return;
			}

			// Each property is reassigned only when it differs, because the setters rebuild lists
			// and SetFarm clears the field and planting IDs. The order must stay user, farm,
			// field, planting, since each later value depends on the earlier ones being in place.
			if (!ReferenceEquals(ClientDeviceUser, App.NavigationState.ClientDeviceUser))
			{
				ClientDeviceUser = App.NavigationState.ClientDeviceUser;
			}


			if (FarmID != App.NavigationState.FarmID)
			{
				FarmID = App.NavigationState.FarmID;
			}

			if (FieldID != App.NavigationState.FieldID)
			{
				FieldID = App.NavigationState.FieldID;
			}

			if (CropPlantingID != App.NavigationState.CropPlantingID)
			{
				CropPlantingID = App.NavigationState.CropPlantingID;
			}
		}

		private void NavigationState_FarmAndFieldPickerModeChanged(FarmAndFieldPickerMode FarmAndFieldPickerMode)
		{
			SelectionMode = FarmAndFieldPickerMode;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CropRecordsClientDB.ClientDeviceUser ClientDeviceUser
		{
			get
			{
				return _ClientDeviceUser;
			}
			set
			{
				_ClientDeviceUser = value;
				InhibitEvents = true;
				if (!DesignMode)
				{
					SetClientDeviceUser(_ClientDeviceUser);
				}

				InhibitEvents = false;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public System.Guid FarmID
		{
			get
			{
				return _FarmID;
			}
			set
			{
				// InhibitEvents stays true while SetFarm runs, so any SelectedIndexChanged raised
				// by rebinding the farm combo is ignored and nothing is pushed back to the
				// navigation state.
				InhibitEvents = true;
				if (!DesignMode)
				{
					SetFarm(value);
				}
				InhibitEvents = false;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public System.Guid FieldID
		{
			get
			{
				return _FieldID;
			}
			set
			{
				InhibitEvents = true;
				if (!DesignMode)
				{
					SetField(value);
				}
				InhibitEvents = false;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public System.Guid CropPlantingID
		{
			get
			{
				return _CropPlantingID;
			}

			set
			{
				InhibitEvents = true;
				// Resetting to -1 first means an empty planting ID leaves no earlier planting's
				// year behind. CropYear only reacts when the value actually differs.
				CropYear = -1;
				if (!DesignMode)
				{
					SetCropPlanting(value);
				}

				// A non-empty planting ID overrides the -1 set above with that planting's own
				// year, which is pushed to the visible planting picker through the CropYear
				// setter.
				if (value != System.Guid.Empty)
				{
					CropRecordsClientDB.CropPlanting cp = new CropRecordsClientDB.CropPlanting(_dbinfo, value);
					CropYear = cp.CropYear;
				}

				InhibitEvents = false;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(FarmAndFieldPickerMode.Farm)]
		public FarmAndFieldPickerMode SelectionMode
		{
			get
			{
				return _SelectionMode;
			}
			set
			{
				_SelectionMode = value;
				ChangeBasedOnSelectionMode();
				// RefreshData reapplies the navigation state, so the newly shown picker is loaded
				// for the current farm, field or planting.
				RefreshData();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(-1)]
		public int CropYear
		{
			get
			{
				return _CropYear;
			}
			set
			{
				if (_CropYear != value)
				{
					_CropYear = value;
					CropYearChanged();
				}
			}
		}

		// --- private variables and subroutines ---

		private bool InhibitEvents;
		private bool IgnoreNavigationStateEvents;
		private System.Guid _FarmID = System.Guid.Empty;
		private System.Guid _FieldID = System.Guid.Empty;
		private System.Guid _CropPlantingID = System.Guid.Empty;
		private int _CropYear = -1;

		private System.Collections.Generic.List<FarmNameAndID> _FarmNameAndIDList = new System.Collections.Generic.List<FarmNameAndID>();

		public class FarmNameAndID : System.IEquatable<FarmNameAndID>
		{
			public string FarmName
			{
				get { return _FarmName; }
				set { _FarmName = value; }
			}

			public System.Guid FarmID
			{
				get { return _FarmID; }
				set { _FarmID = value; }
			}

			private string _FarmName = "";
			private System.Guid _FarmID = System.Guid.Empty;

			public FarmNameAndID()
			{
				// Empty Constructor
			}

			public FarmNameAndID(string FarmName, System.Guid FarmID)
			{
				_FarmName = FarmName;
				_FarmID = FarmID;
			}

			/// <summary>
			/// Two entries are equal when their FarmID matches, regardless of the name.
			/// </summary>
			public bool Equals(FarmNameAndID other)
			{
				if (other is null)
				{
					return false;
				}

				return other.FarmID == this.FarmID;
			}
		}

		private CropRecordsClientDB.ClientDeviceUser _ClientDeviceUser;
		private CropRecordsClientDB.DBInfo _dbinfo;

		private CropRecordsApp _App;
		private FarmAndFieldPickerMode _SelectionMode = FarmAndFieldPickerMode.Farm;


		private FieldSelectorComboBox.OnFieldChangedHandler comboBoxPickFieldOnFieldChanged;
		private CropPlantingSelectorComboBox.OnCropPlantingChangedHandler comboBoxPickCropPlantingOnCropPlantingChanged;

		public FarmAndFieldPicker()
		{
			InitializeComponent();

			comboBoxPickCropPlanting.CropYear = System.DateTime.Now.Year;

			if (!DesignMode)
			{
				comboBoxPickFieldOnFieldChanged = comboBoxPickField_OnFieldChanged;
				comboBoxPickCropPlantingOnCropPlantingChanged = comboBoxPickCropPlanting_OnCropPlantingChanged;
			}
		}

		/// <summary>
		/// The backing fields are written directly because the public setters would set
		/// InhibitEvents and re-select the field, which would stop the change reaching the
		/// navigation state.
		/// </summary>
		private void comboBoxPickField_OnFieldChanged()
		{
			_CropYear = comboBoxPickField.CropYear;
			_FieldID = comboBoxPickField.FieldID;
			RaiseOnFieldChanged();
		}

		private void CropYearChanged()
		{
			switch (_SelectionMode)
			{
				case FarmAndFieldPickerMode.FarmAndField:
					{
						// Only the picker visible in the current mode gets the year. In Farm or
						// None mode the year is stored but not applied.
						comboBoxPickField.CropYear = _CropYear;
						break;
					}

				case FarmAndFieldPickerMode.FarmAndCropPlanting:
					{
						comboBoxPickCropPlanting.CropYear = _CropYear;
						break;
					}
			}
		}


		private bool _ShowLabels = true;
		private string _UTMZone = "";

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(true)]
		public bool ShowLabels
		{
			get { return _ShowLabels; }
			set
			{
				if (_ShowLabels != value)
				{
					_ShowLabels = value;
					ChangeBasedOnSelectionMode();
				}
			}
		}

		private void SetClientDeviceUser(CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
		{
			if (clientDeviceUser is not null)
			{
				_dbinfo = clientDeviceUser.dbinfo;
			}
			else
			{
				_dbinfo = null;
			}

			comboBoxPickCropPlanting.dbinfo = _dbinfo;
			comboBoxPickField.dbinfo = _dbinfo;
			// A new user means a new farm list and database, so any previous farm, field and
			// planting selection is dropped.
			SetFarm(System.Guid.Empty);

			// Removing before adding keeps one subscription per combo even though this runs on
			// every ClientDeviceUser assignment.
			comboBoxPickField.OnFieldChanged -= comboBoxPickFieldOnFieldChanged;
			comboBoxPickField.OnFieldChanged += comboBoxPickFieldOnFieldChanged;



			comboBoxPickCropPlanting.OnCropPlantingChanged -= comboBoxPickCropPlantingOnCropPlantingChanged;
			comboBoxPickCropPlanting.OnCropPlantingChanged += comboBoxPickCropPlantingOnCropPlantingChanged;
		}

		/// <summary>
		/// The planting picker also reports its field, so both IDs are taken from it before they
		/// are pushed together.
		/// </summary>
		private void comboBoxPickCropPlanting_OnCropPlantingChanged()
		{
			_FieldID = comboBoxPickCropPlanting.FieldID;
			_CropPlantingID = comboBoxPickCropPlanting.CropPlantingID;
			_CropYear = comboBoxPickCropPlanting.CropYear;
			RaiseOnCropPlantingChanged();
		}

		private void ChangeBasedOnSelectionMode()
		{
			// this subroutine changes the appearance of the user control
			// based on the selection modes.    The width of the combo box is changed if ShowLabels is false.
			// If ShowLabels is False, the controls will tend to be wider, so the overall control width is also adjusted proportionally

			const int pad = 2;

			// must set the top and left values first high so that the height and width don't get clipped.
			pictureBox1.Top = 0;
			pictureBox1.Left = 0;
			// The picture box is the background strip. It is stretched to the current width before
			// the switch changes Width.
			pictureBox1.Height = 25;
			pictureBox1.Width = Width;

			switch (SelectionMode)
			{
				case FarmAndFieldPickerMode.None:
					{
						// Hiding the pickers also drops the farm selection, so no hidden farm
						// stays selected.
						FarmID = System.Guid.Empty;
						labelFarm.Visible = false;
						labelField.Visible = false;
						comboBoxFarmName.Visible = false;
						comboBoxPickCropPlanting.Visible = false;
						comboBoxPickField.Visible = false;
						labelUTMZone.Visible = false;
						break;
					}
				case FarmAndFieldPickerMode.Farm:
					{
						labelFarm.Visible = ShowLabels;
						labelField.Visible = false;
						comboBoxFarmName.Visible = true;
						comboBoxPickCropPlanting.Visible = false;
						comboBoxPickField.Visible = false;
						 labelUTMZone.Visible = true;

						if (_ShowLabels)
						{
							comboBoxFarmName.Left = labelFarm.Left + labelFarm.Width + pad;
							comboBoxFarmName.Width = 430;
						}
						else
						{
							comboBoxFarmName.Left = pad;
							comboBoxFarmName.Width = 440;
						}

						labelUTMZone.Left = comboBoxFarmName.Left + comboBoxFarmName.Width + 10;
						// The width leaves 120 pixels after the combo for the UTM zone label.
						// Example: with labels the farm label is at 0 and 34 wide, so the combo
						// starts at 36 and the control is 36 + 430 + 2 + 120 = 588. Without labels
						// it is 2 + 440 + 2 + 120 = 564.
						Width = comboBoxFarmName.Left + comboBoxFarmName.Width + pad + 120;
						break;
					}

				case FarmAndFieldPickerMode.FarmAndField:
					{
						labelFarm.Visible = ShowLabels;
						labelField.Visible = ShowLabels;
						comboBoxFarmName.Visible = true;
						comboBoxPickCropPlanting.Visible = false;
						comboBoxPickField.Visible = true;
						 labelUTMZone.Visible = true;

						if (_ShowLabels)
						{
							// the marginLeft, as we need to centre the controls.
							_ = ((Width - (5 * pad)) - labelFarm.Width - labelField.Width) / 2;

							comboBoxFarmName.Left = labelFarm.Left + labelFarm.Width + pad;
							comboBoxFarmName.Width = 200;

							labelField.Left = comboBoxFarmName.Left + comboBoxFarmName.Width + pad;
							comboBoxPickField.Left = labelField.Left + labelField.Width + pad;
							comboBoxPickField.Width = 200;

							Width = comboBoxPickField.Left + comboBoxPickField.Width + pad + 120;
							labelUTMZone.Left = comboBoxPickField.Left + comboBoxPickField.Width + 10;
						}
						else
						{
							comboBoxFarmName.Left = pad;
							comboBoxFarmName.Width = 200;

							// Without labels, the second picker sits one combo width plus two pads
							// in, at 200 + 4 = 204, making the control 204 + 200 + 2 + 120 = 526
							// wide.
							comboBoxPickField.Left = 200 + (2 * pad);
							comboBoxPickField.Width = 200;
							Width = comboBoxPickField.Left + comboBoxPickField.Width + pad + 120;
							labelUTMZone.Left = comboBoxPickField.Left + comboBoxPickField.Width + 10;
						}

						break;
					}

				case FarmAndFieldPickerMode.FarmAndCropPlanting:
					{
						labelFarm.Visible = ShowLabels;
						labelField.Visible = ShowLabels;
						comboBoxFarmName.Visible = true;
						comboBoxPickCropPlanting.Visible = true;
						comboBoxPickField.Visible = false;
						 labelUTMZone.Visible = true;

						if (_ShowLabels)
						{
							comboBoxFarmName.Left = labelFarm.Left + labelFarm.Width + pad;
							comboBoxFarmName.Width = 200;

							labelField.Left = comboBoxFarmName.Left + comboBoxFarmName.Width + pad;
							comboBoxPickCropPlanting.Left = labelField.Left + labelField.Width + pad;
							comboBoxPickCropPlanting.Width = 200;
							labelUTMZone.Left = comboBoxPickCropPlanting.Left + comboBoxPickCropPlanting.Width + 10;
						}
						else
						{
							comboBoxFarmName.Left = pad;
							comboBoxFarmName.Width = 200;
							comboBoxPickCropPlanting.Left = 200 + (2 * pad);
							comboBoxPickCropPlanting.Width = 200;
							labelUTMZone.Left = comboBoxPickCropPlanting.Left + comboBoxPickCropPlanting.Width + 10;
						}

						Width = comboBoxPickCropPlanting.Left + comboBoxPickCropPlanting.Width + pad + 120;
						break;
					}
			}
		}

		/// <summary>
		/// SetFarm tries to find and select the farm with the specified Farm ID in the list of managed farms.
		/// This subroutine does NOT raise an event.
		/// </summary>
		/// <param name="FarmID"></param>
		private void SetFarm(System.Guid FarmID)
		{
			GetListOfFarms();

			_FarmID = System.Guid.Empty;
			_CropPlantingID = System.Guid.Empty;
			_FieldID = System.Guid.Empty;
			_UTMZone = "";

			// Only an ID present in the managed list is kept. An unknown ID leaves _FarmID empty
			// and the combo on the blank entry.
			foreach (FarmNameAndID f in _FarmNameAndIDList)
			{
				if (f.FarmID == FarmID)
				{
					_FarmID = FarmID;
					break;
				}
			}

			comboBoxFarmName.SelectedValue = _FarmID;

			if (FarmID != System.Guid.Empty)
			{
				CropRecordsClientDB.Farm_Desktop f = new CropRecordsClientDB.Farm_Desktop(_dbinfo, FarmID);
				_UTMZone = f.UTMZone;
			}
			labelUTMZone.Text = _UTMZone;

			switch (_SelectionMode)
			{
				case FarmAndFieldPickerMode.FarmAndField:
					{
						// required to send empty guid to list class if farm not found so that the list clears.
						comboBoxPickField.FarmID = _FarmID;
						break;
					}

				case FarmAndFieldPickerMode.FarmAndCropPlanting:
					{
						// required to send empty guid to the list class if the farm was not found so that the list clears.
						comboBoxPickCropPlanting.FarmID = _FarmID;
						break;
					}
			}
		}

		/// <summary>
		/// subroutine to set the Field and update other controls. No event is raised.
		/// </summary>
		/// <param name="FieldID"></param>
		private void SetField(System.Guid FieldID)
		{
			// In any other mode the field ID is ignored, and _FieldID keeps whatever SetFarm left.
			switch (_SelectionMode)
			{
				case FarmAndFieldPickerMode.FarmAndField:
					{
						// The field is read back from the picker, so an ID the picker could not
						// select ends up as what it actually holds.
						comboBoxPickField.FieldID = FieldID;
						_FieldID = comboBoxPickField.FieldID;
						break;
					}
			}
		}

		/// <summary>
		/// subroutine to set the CropPlanting and update other controls. No event is raised.
		/// </summary>
		/// <param name="CropPlantingID"></param>
		private void SetCropPlanting(System.Guid CropPlantingID)
		{
			switch (_SelectionMode)
			{
				case FarmAndFieldPickerMode.FarmAndCropPlanting:
					{
						comboBoxPickCropPlanting.CropPlantingID = CropPlantingID;
						_FieldID = comboBoxPickCropPlanting.FieldID;
						_CropPlantingID = comboBoxPickCropPlanting.CropPlantingID;
						break;
					}
			}
		}


		/// <summary>
		/// Push the farm selection to the navigation state
		/// </summary>
		public void RaiseOnFarmChanged()
		{
			// This flag is set whether or not events are inhibited. The StateChanged events raised
			// by the writes below then do not feed back into this control and reset the selection
			// it is pushing.
			IgnoreNavigationStateEvents = true;
			if (!InhibitEvents)
			{
				// Choosing a farm always clears the field and planting in the navigation state, so
				// they cannot point into another farm.
				_App.NavigationState.FarmID = _FarmID;
				_App.NavigationState.FieldID = System.Guid.Empty;
				_App.NavigationState.CropPlantingID = System.Guid.Empty;
				_UTMZone = "";
				if (_FarmID != System.Guid.Empty)
				{
					CropRecordsClientDB.Farm_Desktop f = new CropRecordsClientDB.Farm_Desktop(_dbinfo, _FarmID);
					_UTMZone = f.UTMZone;
				}
				labelUTMZone.Text = _UTMZone;

			}
			IgnoreNavigationStateEvents = false;
		}

		/// <summary>
		/// Push the field selection to the navigation state
		/// </summary>
		public void RaiseOnFieldChanged()
		{
			IgnoreNavigationStateEvents = true;
			if (!InhibitEvents)
			{
				_App.NavigationState.FieldID = _FieldID;
				_App.NavigationState.CropPlantingID = _CropPlantingID;
			}
			IgnoreNavigationStateEvents = false;
		}

		/// <summary>
		/// Push the crop planting selection to the navigation state
		/// </summary>
		public void RaiseOnCropPlantingChanged()
		{
			IgnoreNavigationStateEvents = true;
			if (!InhibitEvents)
			{
				_App.NavigationState.FieldID = _FieldID;
				_App.NavigationState.CropPlantingID = _CropPlantingID;
			}
			IgnoreNavigationStateEvents = false;
		}

		private void GetListOfFarms()
		{
			// this subroutine gets a list of farms that the user has permission to access.

			_FarmNameAndIDList.Clear();
			// The blank entry with an empty GUID comes first, so "no farm" is always selectable
			// and matches Guid.Empty in SetFarm.
			_FarmNameAndIDList.Add(new FarmNameAndID("", System.Guid.Empty));

			if(_ClientDeviceUser is not null)
			{
				System.Collections.Generic.List<CropRecordsClientDB.Farm_Desktop> farms = CropRecordsClientDB.ClientDeviceUserManager.Farms(_ClientDeviceUser, true, false, true);
				foreach (CropRecordsClientDB.Farm_Desktop farm in farms)
				{
					// A farm returned more than once is listed once, keyed by FarmID.
					if (!_FarmNameAndIDList.Any(x => x.FarmID == farm.FarmID))
					{
						// only add if not already in the list
						_FarmNameAndIDList.Add(new FarmNameAndID(farm.FarmName, farm.FarmID));
					}
				}
			}



			comboBoxFarmName.SelectedValue = System.Guid.Empty;

			BindFarmsToList();
		}

		private void BindFarmsToList()
		{
			// Clearing the data source first forces a rebind. Reassigning the same list instance
			// would not show the items that were refilled.
			comboBoxFarmName.DataSource = null;
			comboBoxFarmName.DataSource = _FarmNameAndIDList;
			comboBoxFarmName.DisplayMember = "FarmName";
			comboBoxFarmName.ValueMember = "FarmID";
			comboBoxFarmName.Refresh();
		}






		private void comboBoxFarmName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (InhibitEvents)
				return;
			// IMPORTANT: do nothing if the value did not change
			System.Guid NewFarmID = (System.Guid)comboBoxFarmName.SelectedValue;
			if (NewFarmID != _FarmID)
			{
				_FarmID = NewFarmID;
				// Clear the other selections and fields
				// IMPORTANT: Must clear these values even if no farm is selected
				// We cannot rely upon the selected indexChanged event to occur to clear these values,
				// because the index could have been changed by a call to a public function, and
				// that would not cause the selectedIndexChanged event on that combo to occur.
				switch (SelectionMode)
				{
					case FarmAndFieldPickerMode.FarmAndField:
						{
							comboBoxPickField.FarmID = _FarmID;
							_FieldID = System.Guid.Empty;
							_CropPlantingID = System.Guid.Empty;
							break;
						}

					case FarmAndFieldPickerMode.FarmAndCropPlanting:
						{
							comboBoxPickCropPlanting.FarmID = _FarmID;
							_CropPlantingID = System.Guid.Empty;
							_FieldID = System.Guid.Empty;
							break;
						}
				}

				RaiseOnFarmChanged();
			}
		}
	}
}
