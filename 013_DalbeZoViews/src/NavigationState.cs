/*
 * Holds the current navigation selection (database, device user, farm, farm contact, field, crop
 * planting, crop year and work-order view settings) and raises events when parts of it change.
 * Setting ClientDeviceUser derives UserID, VREnabled and CropYear and starts a background IPC
 * registration. Setting FarmID looks up and sets FarmContactID. Each ID change fires its own event
 * and then StateChanged, while the picker mode fires only its own. Save copies the state plus
 * screen names into a NavigationStateSaved, and LoadSavedState writes one back in an order these
 * dependencies rely on.
 */
using System;
using System.Threading.Tasks;
using CropRecordsClientDB;
using CropRecordsClientDB.Sync;
using DalbeZo.Views.FarmAndFieldPicker;

namespace DalbeZo.Views
{
	public class NavigationState
	{
		/// <summary>
		/// Must be set before ClientDeviceUser, FarmID or the Farm and Field getters are used, as
		/// all of them read it.
		/// </summary>
		public CropRecordsClientDB.DBInfo dbinfo { get; set; }
		public CropRecordsClientDB.DBInfo logindbinfo { get; set; }
		public bool VREnabled { get; set; } = false;

		/// <summary>
		/// Fixed to Release regardless of state.
		/// </summary>
		public ReleaseState AppReleaseState => ReleaseState.Release;

		private ClientDeviceUser _ClientDeviceUser;
		public ClientDeviceUser ClientDeviceUser
		{
			get { return this._ClientDeviceUser; }
			set
			{
				this._ClientDeviceUser = value;

				// A null user, or one not in the database, resets the user-derived values: empty
				// UserID, VR off and CropYear 1930.
				if (this._ClientDeviceUser == null || ! this._ClientDeviceUser.ExistsInDatabase)
				{
					this.UserID = Guid.Empty;
					VREnabled = false;
					this.CropYear = 1930;
                }
                else
				{
					this.UserID = this._ClientDeviceUser.UserID;
					VREnabled = _ClientDeviceUser.VREnabled();
					this.CropYear = this._ClientDeviceUser.DefaultCropYear;

					// Registration runs on the thread pool so the setter does not wait on IPC. The
					// lambda reads dbinfo and _ClientDeviceUser when it runs, not when it is
					// queued.
					var client = FileSyncService_IPCClient_Provider.FileSyncService_Client;
					Task.Run(() =>
					{
						client.RegisterIPCClient(this.dbinfo.ClientDeviceID, this._ClientDeviceUser.ClientDeviceUserID, Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData));
					});

				}
				// Raised in both branches after the derived values are set, so handlers see them
				// updated.
				this.RaiseClientDeviceUserIDChangedEvent();
			}
		}

		public Guid UserID { get; set; } = Guid.Empty;

		public delegate void ClientDeviceUserChangedEventHandler();
		public event ClientDeviceUserChangedEventHandler? ClientDeviceUserChanged;
		private void RaiseClientDeviceUserIDChangedEvent()
		{
			if (this.ClientDeviceUserChanged != null) this.ClientDeviceUserChanged();
			RaiseStateChangedEvent();
		}


		private Guid _FarmID = Guid.Empty;
		[Obsolete("App.NavigationState.FarmID will not be available in the future")]
		public Guid FarmID
		{
			get { return this._FarmID; }
			set
			{
				this._FarmID = value;
				RaiseFarmIDChangedEvent();
				// FarmIDChanged and StateChanged have already fired. With a user signed in,
				// setting FarmContactID here fires FarmContactIDChanged and StateChanged again, so
				// one FarmID change can raise StateChanged twice. ClientDeviceUser must be
				// non-null whenever UserID is not empty.
				if (this.UserID == Guid.Empty) return;
				var farmcontact = Farm_Manager.GetFarmContact(new Farm_Desktop(dbinfo, this._FarmID), this.ClientDeviceUser.Contact);
				// No matching farm contact leaves FarmContactID empty.
				this.FarmContactID = (farmcontact != null ? farmcontact.FarmContactID : Guid.Empty);
			}
		}
		[Obsolete("App.NavigationState.Farm will not be available in the future")]
		public Farm_Desktop Farm
		{
			// Builds a new object on each read, even when FarmID is empty.
			get { return new Farm_Desktop(dbinfo, this._FarmID); }
		}

		public delegate void FarmIDChangedEventHandler(Guid farmID);
		public event FarmIDChangedEventHandler? FarmIDChanged;
		private void RaiseFarmIDChangedEvent()
		{
			this.FarmIDChanged?.Invoke(this._FarmID);
			RaiseStateChangedEvent();
		}

		private Guid _FarmContactID = Guid.Empty;
		[Obsolete("App.NavigationState.FarmContactID will not be available in the future. Use farm.GetFarmContact() instead")]
		public Guid FarmContactID
		{
			get { return this._FarmContactID; }
			set
			{
				// There is no equality check: every set raises the events, even with the same
				// value.
				this._FarmContactID = value;
				RaiseFarmContactIDChangedEvent();
			}
		}

		public delegate void FarmContactIDChangedEventHandler(Guid FarmContactID);
		public event FarmContactIDChangedEventHandler? FarmContactIDChanged;
		private void RaiseFarmContactIDChangedEvent()
		{
			this.FarmContactIDChanged?.Invoke(this._FarmContactID);
			RaiseStateChangedEvent();
		}

		private Guid _FieldID = Guid.Empty;
		[Obsolete("App.NavigationState.FieldID will not be available in the future")]
		public Guid FieldID
		{
			get { return this._FieldID; }
			set
			{
				this._FieldID = value;
				RaiseFieldIDChangedEvent();
			}
		}

		[Obsolete("App.NavigationState.Field will not be available in the future")]
		public Field? Field
		{
			get
			{
				// Unlike Farm, returns null rather than an object for an empty ID.
				if (this._FieldID == Guid.Empty) return null;
				return new Field(dbinfo, this._FieldID);
			}
		}
		public delegate void FieldIDChangedEventHandler(Guid FieldID);
		public event FieldIDChangedEventHandler? FieldIDChanged;
		private void RaiseFieldIDChangedEvent()
		{
			if (this.FieldIDChanged != null) this.FieldIDChanged(this._FieldID);
			RaiseStateChangedEvent();
		}

		private Guid _CropPlantingID = Guid.Empty;
		[Obsolete("App.NavigationState.CropPlantingID will not be available in the future")]
		public Guid CropPlantingID
		{
			get { return this._CropPlantingID; }
			set
			{
				this._CropPlantingID = value;
				RaiseCropPlantingIDChangedEvent();
			}
		}
		public delegate void CropPlantingIDChangedEventHandler(Guid CropPlantingID);
		public event CropPlantingIDChangedEventHandler? CropPlantingIDChanged;
		private void RaiseCropPlantingIDChangedEvent()
		{
			if (this.CropPlantingIDChanged != null) this.CropPlantingIDChanged(this._CropPlantingID);
			RaiseStateChangedEvent();
		}

		public delegate void StateChangedEventHandler();
		public event StateChangedEventHandler? StateChanged;
		/// <summary>
		/// Common notice raised after each ID-specific event; handlers that only need to refresh
		/// can subscribe here alone.
		/// </summary>
		private void RaiseStateChangedEvent()
		{
			this.StateChanged?.Invoke();
		}

		/// <summary>
		/// Starts at the current year and is replaced whenever ClientDeviceUser is set.
		/// </summary>
		[Obsolete("App.NavigationState.CropYear will not be available in the future")]
		public int CropYear { get; set; } = DateTime.Now.Year;


		private FarmAndFieldPickerMode _FarmAndFieldPickerMode;
		public FarmAndFieldPickerMode FarmAndFieldPickerMode
		{
			get { return this._FarmAndFieldPickerMode; }
			set
			{
				// Only a real change raises FarmAndFieldPickerModeChanged, and it does not raise
				// StateChanged.
				if (_FarmAndFieldPickerMode != value)
				{
					_FarmAndFieldPickerMode = value;
					RaiseFarmAndFieldPickerModeChangedEvent();
				}
			}
		}


		public delegate void FarmAndFieldPickerModeChangedEventHandler(FarmAndFieldPickerMode FarmAndFieldPickerMode);
		public event FarmAndFieldPickerModeChangedEventHandler? FarmAndFieldPickerModeChanged;
		private void RaiseFarmAndFieldPickerModeChangedEvent()
		{
			this.FarmAndFieldPickerModeChanged?.Invoke(this._FarmAndFieldPickerMode);
		}


		[Obsolete("App.NavigationState.FieldWorkOrderID will not be available in the future")]
		public Guid FieldWorkOrderID { get; set; } = Guid.Empty;

		[Obsolete("App.NavigationState.FieldOperationID will not be available in the future")]
		public Guid FieldOperationID { get; set; } = Guid.Empty;

		[Obsolete("App.NavigationState.FieldWorkOrderFieldWorkID will not be available in the future")]
		public Guid FieldWorkOrderFieldWorkID { get; set; } = Guid.Empty;

		[Obsolete("App.NavigationState.FieldOperationFieldWorkID will not be available in the future")]
		public Guid FieldOperationFieldWorkID { get; set; } = Guid.Empty;



		[Obsolete("App.NavigationState.WorkOrderViewListType will not be available in the future")]
		public WorkOrderViewListType WorkOrderViewListType { get; set; }

		[Obsolete("App.NavigationState.WorkOrderViewJobStatus will not be available in the future")]
		public WorkOrderViewJobStatus WorkOrderViewJobStatus { get; set; } = WorkOrderViewJobStatus.Open;


		/// <summary>
		/// ScreenName and SubScreenName are stored for the caller; VREnabled and
		/// FarmAndFieldPickerMode are not saved.
		/// </summary>
		public NavigationStateSaved Save(string ScreenName, string SubScreenName)
		{
			var result = new NavigationStateSaved();
			result.ClientDeviceUser = this._ClientDeviceUser;
			result.CropPlantingID = this._CropPlantingID;
			result.dbinfo = this.dbinfo;
			result.FarmContactID = this._FarmContactID;
			result.FarmID = this._FarmID;
			result.FieldID = this._FieldID;
			result.UserID = this.UserID;
			result.ScreenName = ScreenName;
			result.SubScreenName = SubScreenName;
			result.CropYear = this.CropYear;
			result.FieldOperationID = this.FieldOperationID;
			result.FieldWorkOrderID = this.FieldWorkOrderID;
			result.FieldWorkOrderFieldWorkID = this.FieldWorkOrderFieldWorkID;
			result.FieldOperationFieldWorkID = this.FieldOperationFieldWorkID;
			result.FieldWorkOrderID = this.FieldWorkOrderID;
			result.FieldOperationID = this.FieldOperationID;
			result.WorkOrderViewJobStatus = this.WorkOrderViewJobStatus;
			result.WorkOrderViewListType = this.WorkOrderViewListType;
			return result;
		}

		public bool LoadSavedState(NavigationStateSaved savedstate)
		{
			// dbinfo goes first because the ClientDeviceUser and FarmID setters read it.
			this.dbinfo = savedstate.dbinfo;
			// Raises the user events and overwrites UserID and CropYear, which the later lines
			// then replace with the saved values.
			this.ClientDeviceUser = savedstate.ClientDeviceUser;
			this.UserID = savedstate.UserID;
			// Set after UserID so the contact lookup uses the restored user; the saved
			// FarmContactID then replaces whatever it found.
			this.FarmID = savedstate.FarmID;
			this.FarmContactID = savedstate.FarmContactID;
			this.FieldID = savedstate.FieldID;
			this.CropPlantingID = savedstate.CropPlantingID;
			this.CropYear = savedstate.CropYear;
			this.FieldWorkOrderID = savedstate.FieldWorkOrderID;
			this.FieldOperationID = savedstate.FieldOperationID;
			this.FieldWorkOrderFieldWorkID = savedstate.FieldWorkOrderFieldWorkID;
			this.FieldOperationFieldWorkID = savedstate.FieldOperationFieldWorkID;
			this.FieldWorkOrderID = savedstate.FieldWorkOrderID;
			this.FieldOperationID = savedstate.FieldOperationID;
			this.WorkOrderViewJobStatus = savedstate.WorkOrderViewJobStatus;
			this.WorkOrderViewListType = savedstate.WorkOrderViewListType;
			// Returns false in every case.
			return false;
		}
	}

	/// <summary>
	/// Plain field snapshot made by Save and consumed by LoadSavedState; ScreenName and
	/// SubScreenName are not restored by LoadSavedState.
	/// </summary>
	public class NavigationStateSaved
	{
		public CropRecordsClientDB.DBInfo? dbinfo;
		public ClientDeviceUser? ClientDeviceUser;
		public WorkOrderViewListType WorkOrderViewListType;
		public Guid UserID = Guid.Empty;

		public Guid FarmID = Guid.Empty;
		public Guid FarmContactID = Guid.Empty;
		public Guid FieldID = Guid.Empty;
		public Guid CropPlantingID = Guid.Empty;

		public Guid FieldWorkOrderID = Guid.Empty;
		public Guid FieldOperationID = Guid.Empty;
		public Guid FieldWorkOrderFieldWorkID = Guid.Empty;
		public Guid FieldOperationFieldWorkID = Guid.Empty;
		public string ScreenName = "";
		public string SubScreenName = "";
		/// <summary>
		/// Defaults to the current year when a snapshot is made without Save.
		/// </summary>
		public int CropYear = DateTime.Now.Year;
		public WorkOrderViewJobStatus WorkOrderViewJobStatus = WorkOrderViewJobStatus.Open;
	}

}
