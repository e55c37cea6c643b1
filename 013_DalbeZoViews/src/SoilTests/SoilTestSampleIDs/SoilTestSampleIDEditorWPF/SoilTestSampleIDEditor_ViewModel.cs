/*
 * Edits the list of soil test sample IDs for one field. SetAPP must run first: it loads the field
 * area choices, headed by a None entry, that every sample row receives. SetField then sets the
 * header and loads a row per existing sample. Adding saves a new sample record and relies on the
 * notification handler, subscribed through a weak event, to insert its row. Events for other
 * fields are ignored.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.SoilTests.SoilTestSampleIDs.SoilTestSampleIDEditorWPF
{
	[SRDITransient]
	public class SoilTestSampleIDEditor_ViewModel : ViewModelBase
	{
		private readonly SoilTestSampleIDSearchScreen_TabNavigator _soilTestSampleIDSearchScreenTabNavigator;
		public BindingList<SoilTestSampleIDEditor_SampleName_ViewModel> SampleNameViewModels { get; set; }
		/// <summary>
		/// Shared list of area choices handed to each sample row. Index 0 is the None entry with
		/// Guid.Empty.
		/// </summary>
		private BindingList<SoilTestSampleIDEditor_SoilTestFieldArea_ViewModel> SoilTestFieldAreaViewModels { get; set; }

		ClientDeviceUser clientDeviceUser;

		public override Type WPFViewType()
		{
			return typeof(SoilTestSampleIDEditorView);
		}
		private Field _field = null;
		bool fieldSelected = false;
		private string fieldName = "";
		public bool FieldSelected
		{
			get => fieldSelected;
			set
			{
				fieldSelected = value;
				RaisePropertyChanged("FieldSelected");
				RaisePropertyChanged("NoFieldSelected");
			}
		}
		/// <summary>
		/// The FieldSelected setter raises both names, so views bound to either stay in step.
		/// </summary>
		public bool NoFieldSelected => !fieldSelected;

		public string FieldName
		{
			get => fieldName;
			set
			{
				fieldName = value;
				RaisePropertyChanged("FieldName");
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public SoilTestSampleIDEditor_ViewModel(SoilTestSampleIDSearchScreen_TabNavigator soilTestSampleIDSearchScreenTabNavigator)
		{
			_soilTestSampleIDSearchScreenTabNavigator = soilTestSampleIDSearchScreenTabNavigator;
			SampleNameViewModels = new BindingList<SoilTestSampleIDEditor_SampleName_ViewModel>();
			SoilTestFieldAreaViewModels = new BindingList<SoilTestSampleIDEditor_SoilTestFieldArea_ViewModel>();
		}
		#region APP
		public void SetAPP(CropRecordsApp app, ClientDeviceUser clientDeviceUser)
		{
			App = app;
			this.clientDeviceUser = clientDeviceUser;
			LoadSoilTestFieldAreas();
		}
		#endregion
		/// <summary>
		/// A null field clears the sample list and leaves NoFieldSelected true.
		/// </summary>
		public void SetField(Field field)
		{
			_field = field;
			if (_field != null)
				HeaderText = "Sample IDs " + _field.FieldName;
			else
				HeaderText = "Sample IDs ";
			LoadFieldData();
			FieldName = _field!=null? _field.FieldName : "";
		}

		private void LoadSoilTestFieldAreas()
		{
			ViewModelBase_Manager.ClearBindingList(SoilTestFieldAreaViewModels);
			List<SoilTestFieldArea> soilTestFieldAreas = Common.SoilTestFieldAreas(clientDeviceUser.UserDB.dbinfo);
			// The None entry comes first so that a sample can show no area.
			SoilTestFieldAreaViewModels.Add(new SoilTestSampleIDEditor_SoilTestFieldArea_ViewModel
			{
				SoilTestFieldAreaID = Guid.Empty,
				FieldArea = "None"
			});
			foreach (SoilTestFieldArea soilTestFieldArea in soilTestFieldAreas)
			{
				SoilTestFieldAreaViewModels.Add(new SoilTestSampleIDEditor_SoilTestFieldArea_ViewModel
				{
					SoilTestFieldAreaID = soilTestFieldArea.SoilTestFieldAreaID,
					FieldArea = soilTestFieldArea.FieldArea
				});
			}
		}

		private void LoadFieldData()
		{
			// Old rows are cleared before reloading, so switching fields never mixes samples from
			// two fields.
			ViewModelBase_Manager.ClearBindingList(SampleNameViewModels);

			if (_field != null)
			{
				List<SoilTestSampleNameAndFieldArea_Stub> soilTestSampleNameAndFieldAreas = FieldManager.SoilTestSampleNamesAndFieldAreas(_field, true);
				foreach (SoilTestSampleNameAndFieldArea_Stub soilTestSampleNameAndFieldArea in soilTestSampleNameAndFieldAreas)
				{
					SoilTestSampleIDEditor_SampleName_ViewModel soilTestSampleIDEditor_SampleName_ViewModel = new SoilTestSampleIDEditor_SampleName_ViewModel();
					// ToList gives each row its own list holding the same area objects, rather
					// than the binding list itself.
					soilTestSampleIDEditor_SampleName_ViewModel.SetSoilTestSampleNameStub(App, soilTestSampleNameAndFieldArea, SoilTestFieldAreaViewModels.ToList<SoilTestSampleIDEditor_SoilTestFieldArea_ViewModel>());
					SampleNameViewModels.Add(soilTestSampleIDEditor_SampleName_ViewModel);
				}
			}
			FieldSelected = _field != null;
		}

		#region Commands

		#region AddCommand
		private ICommand addCommand;
		public ICommand AddCommand => addCommand ?? (addCommand = new DelegateCommand(AddAction));
		/// <summary>
		/// Needs SetField to have been called with a non-null field. The new record's row arrives
		/// later through On_SoilTestSampleName_Event.
		/// </summary>
		void AddAction()
		{
			SoilTestSampleName soilTestSampleName = new SoilTestSampleName(_field.DBInfo)
			{
				FieldID = _field.FieldID
			};
			soilTestSampleName.Save();
		}
		#endregion AddCommand


		#region SubscribeEvents
		public override void SubscribeEvents()
		{
			// The flag check keeps a repeated call from adding the handler twice. The weak event
			// manager does not keep this view model alive through App.crNotificationSource.
			if (!SubscribedToEvents)
			{
				WeakEventManager<CREventSource, SoilTestSampleName_EventArgs>.AddHandler(App.crNotificationSource,
				"SoilTestSampleName_Event", On_SoilTestSampleName_Event);
			}
			base.SubscribeEvents();
		}

		public override void UnsubscribeEvents()
		{
			if (SubscribedToEvents)
			{
				WeakEventManager<CREventSource, SoilTestSampleName_EventArgs>.RemoveHandler(App.crNotificationSource,
				"SoilTestSampleName_Event", On_SoilTestSampleName_Event);
			}
			base.UnsubscribeEvents();
		}

		/// <summary>
		/// Handles only events for the current field. A sample ID that AddAction creates gets its
		/// row here; one whose ID is already listed is ignored.
		/// </summary>
		public void On_SoilTestSampleName_Event(object Source, SoilTestSampleName_EventArgs args)
		{
			if (_field != null && args.FieldID == _field.FieldID)
			{
				if (args.EventTypeVerb == CREventTypeVerb.Create)
				{
					// A create for an ID that already has a row falls through to the Destroy
					// check, which does nothing for a Create.
					if (!SampleNameViewModels.Any(t => t.SoilTestSampleNameID == args.SoilTestSampleNameID))
					{
						SoilTestSampleName soilTestSampleName = new SoilTestSampleName(_field.DBInfo, args.SoilTestSampleNameID);
						SoilTestSampleIDEditor_SampleName_ViewModel soilTestSampleIDEditor_SampleName_ViewModel = new SoilTestSampleIDEditor_SampleName_ViewModel();
						soilTestSampleIDEditor_SampleName_ViewModel.SetSoilTestSampleName(App, soilTestSampleName, SoilTestFieldAreaViewModels.ToList());
						SampleNameViewModels.Add(soilTestSampleIDEditor_SampleName_ViewModel);
						return;
					}
				}
				if (args.EventTypeVerb == CREventTypeVerb.Destroy)
				{
					if (SampleNameViewModels.Any(t => t.SoilTestSampleNameID == args.SoilTestSampleNameID))
					{
						foreach (SoilTestSampleIDEditor_SampleName_ViewModel soilTestSampleIDEditor_SampleName_ViewModel in
							SampleNameViewModels.Where(t => t.SoilTestSampleNameID == args.SoilTestSampleNameID).ToList())
						{
							SampleNameViewModels.Remove(soilTestSampleIDEditor_SampleName_ViewModel);
							soilTestSampleIDEditor_SampleName_ViewModel.Dispose();
						}
					}
				}
			}
		}
		#endregion
		#region FindSampleIDsCommand
		public ICommand FindSampleIDsCommand
		{
			get
			{
				// Opens the search screen in this view model's TabbedView.
				return new DelegateCommand(() => { _soilTestSampleIDSearchScreenTabNavigator.DisplaySoilTestSampleIDSearchScreen(TabbedView); });
			}
		}
		#endregion FindSampleIDsCommand
		#endregion

		public override void Dispose()
		{
			ViewModelBase_Manager.ClearBindingList(SampleNameViewModels);
			ViewModelBase_Manager.ClearBindingList(SoilTestFieldAreaViewModels);
			base.Dispose();
		}
	}
}
