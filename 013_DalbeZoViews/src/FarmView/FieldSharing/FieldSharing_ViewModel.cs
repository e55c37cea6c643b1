/*
 * Lets the user share fields of the current farm with one other farm. SetApp stores the app and
 * the farm, then calls LoadData. LoadData requests the farm's sharing data from the server on a
 * background task and fills the destination farm and field lists on the captured synchronization
 * context. The user picks a destination through SelectDestinationFarmCommand and ticks fields.
 * ShareCommand checks both choices, and ShareFields sends them, disabling the section until the
 * reply arrives and reloading the lists on success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsWPF;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;

namespace DalbeZo.Views.FarmView.FieldSharing
{
	[SRDITransient]
	public class FieldSharing_ViewModel : ViewModelBase
	{
		public string FarmName
		{
			get { return _farmName; }
			set
			{
				_farmName = value;
				RaisePropertyChanged("FarmName");
			}
		}

		public string DestinationFarmName
		{
			get { return _destinationFarmName; }
			set
			{
				_destinationFarmName = value;
				RaisePropertyChanged("DestinationFarmName");
			}
		}

		/// <summary>
		/// Both lists are refilled in the load continuation and emptied in Dispose.
		/// </summary>
		public BindingList<UnLinkedComboBoxTextAndIDViewModel> DestinationFarms { get; set; } = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();
		public BindingList<FieldSharing_Field_ViewModel> FieldPermissions { get; set; } = new BindingList<FieldSharing_Field_ViewModel>();

		
		private Farm_Desktop _farm1;
		
		private ClientDeviceUser _clientDeviceUser;

		private MELLAREXServerConnection _serverConnection;

		private string _farmName = "";
		
		/// <summary>
		/// Guid.Empty means no destination has been chosen yet; ShareCommand refuses to proceed in
		/// that state.
		/// </summary>
		private Guid _destinationFarmId = Guid.Empty;
		private string _destinationFarmName = "";

		private bool _sectionEnabled = true;
		private bool _loadingLabelVisible = true;
		private bool _EnableSharingButton = false;

		public FieldSharing_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
		{
			_clientDeviceUser = clientDeviceUser;
			_serverConnection = serverConnection;
		}

		public void SetApp(CropRecordsApp app, Farm_Desktop farm1)
		{
			App = app;
			_farm1 = farm1;

			FarmName = farm1.FarmName;
			
			LoadData();
		}

		public void LoadData()
		{
			GetFarmFieldSharingPermissions();
		}

		public void GetFarmFieldSharingPermissions()
		{
			GetFarmFieldSharingPermissionsResultDTO result = null;

			// The request runs on the thread pool. The continuation runs whether the request
			// succeeded or threw, and a failure leaves result null.
			Task.Run(async () =>
			{
				result = await GetFarmFieldSharingPermissionsRequest.GetFarmFieldSharingPermissions(_serverConnection, _farm1.FarmID);
			}).ContinueWith(t =>
			{
				// A null or erroring result leaves both lists as they were, but the loading label
				// is still hidden below.
				if (result != null)
				{
					if (result.Errors == false)
					{
						DestinationFarms.Clear();
						foreach(var farmtoshareWith in result.FarmsToShareWith)
						{
							//dont show the selected farm
							if (farmtoshareWith.FarmID == _farm1.FarmID)
								continue;
							
							var newFarm = new UnLinkedComboBoxTextAndIDViewModel(farmtoshareWith.FarmName, farmtoshareWith.FarmID);
							DestinationFarms.Add(newFarm);
						}

						// Sharing is enabled only when at least one farm other than the current
						// one is listed.
						EnableSharingButton = DestinationFarms.Count > 0;
						
						FieldPermissions.Clear();

						var tmplist = new List<FieldSharing_Field_ViewModel>();
						foreach(var field in result.FarmFields)
						{
							//garbage data, don't show
							if (field.FieldName == "")
								continue;

							var newPermissionField = new FieldSharing_Field_ViewModel();
							newPermissionField.SetField(App,this,field);
							tmplist.Add(newPermissionField);
						}
						
						// Fields are collected and sorted with the element type's default comparer
						// before any reach the bound list, so the list receives them in final
						// order.
						tmplist.Sort();
						
						foreach(var f in tmplist)
							FieldPermissions.Add(f);
						
						tmplist.Clear();
					}
				}

				LoadingLabelVisible = false;
			}, TaskScheduler.FromCurrentSynchronizationContext());
		}

		public bool SectionEnabled
		{
			get { return _sectionEnabled; }
			set
			{
				_sectionEnabled = value;
				OnPropertyChanged("SectionEnabled");
			}
		}
		public bool LoadingLabelVisible
		{
			get { return _loadingLabelVisible; }
			set
			{
				_loadingLabelVisible = value;
				OnPropertyChanged("LoadingLabelVisible");
			}
		}

		public bool EnableSharingButton
		{
			get { return _EnableSharingButton; }
			set
			{
				_EnableSharingButton = value;
				OnPropertyChanged("EnableSharingButton");
			}
		}
		
		public ICommand ShareCommand
		{
			get
			{
				// A new command object is built each time the property is read.
				return new DelegateCommand(() =>
				{
					if (_destinationFarmId == Guid.Empty)
					{
						System.Windows.Forms.MessageBox.Show("Select Farm to share fields with", "Error");
						return;
					}
					
					// The request takes a list of destinations, but this screen always sends
					// exactly one.
					var selectedFarms = new List<Guid>();
					selectedFarms.Add(_destinationFarmId);
					
					var selectedFields = new List<Guid>();
					foreach (var viewModel in FieldPermissions)
					{
						if (viewModel.IsSelected == true)
							selectedFields.Add(viewModel.FieldPermission.FieldID);
					}

					if (selectedFields.Count == 0)
					{
						System.Windows.Forms.MessageBox.Show("No Fields Selected", "Error");
						return;
					}
					
					ShareFields(selectedFarms, selectedFields);
				});
			}
		}

		private void ShareFields(List<Guid> destinationFarmIDs, List<Guid> fieldIDs)
		{
			AddFarmFieldSharingPermissionsResultDTO result = null;
			// The section stays disabled during the request and is turned back on after every
			// outcome.
			SectionEnabled = false;
			Task.Run(async () =>
			{
				result = await AddFarmFieldSharingPermissionsRequest.AddFarmFieldSharingPermissions(_serverConnection, _farm1.FarmID, destinationFarmIDs, fieldIDs);
			}).ContinueWith(t =>
			{
				if (result != null)
				{
					if (result.Errors == false)
					{
						if (result.Success)
						{
							// On success the lists are requested again. That reload runs in the
							// background, so the message box can appear before it finishes.
							GetFarmFieldSharingPermissions();
							System.Windows.Forms.MessageBox.Show("Finished SharingFields", "Complete");
						}
						else
						{
							System.Windows.Forms.MessageBox.Show("Error Sharing Fields", "Errors");
						}
					}
					else
					{
						System.Windows.Forms.MessageBox.Show("Error Sharing Fields", "Errors");
					}
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("Error Sharing Fields", "Errors");
				}
				
				SectionEnabled = true;

			}, TaskScheduler.FromCurrentSynchronizationContext());
		}
		
		private RelayCommand<ViewModelBaseWPF> selectDestinationFarmCommand;
		public RelayCommand<ViewModelBaseWPF> SelectDestinationFarmCommand
		{
			get
			{
				return this.selectDestinationFarmCommand ?? (this.selectDestinationFarmCommand = new RelayCommand<ViewModelBaseWPF>(SelectDestinationFarmAction));
			}
		}

		private async Task SelectDestinationFarmAction(ViewModelBaseWPF destinationFarmViewModel)
		{
			// Items of any other type are ignored, and the previous choice stays.
			if (destinationFarmViewModel != null && destinationFarmViewModel is UnLinkedComboBoxTextAndIDViewModel)
			{
				var row = (UnLinkedComboBoxTextAndIDViewModel)destinationFarmViewModel;
				DestinationFarmName = row.Text;
				_destinationFarmId = row.ID;
			}
		}

		public override void Dispose()
		{
			ViewModelBase_Manager.ClearBindingList(DestinationFarms);
			ViewModelBase_Manager.ClearBindingList(FieldPermissions);
			base.Dispose();
		}
	}
}
