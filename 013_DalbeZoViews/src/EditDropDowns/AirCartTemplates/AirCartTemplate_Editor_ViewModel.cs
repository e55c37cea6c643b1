/*
 * Edits one air cart template. SetAirCartTemplate copies its manufacturer, model and description
 * into properties that write straight back to the record. It also fills row lists of tank
 * configurations and machine controllers, plus the controller type choices those rows use. The add
 * commands only create and save records; rows are added or removed by handlers for tank
 * configuration and machine controller notifications from App.crNotificationSource, filtered to
 * this template's ID. SubscribeEvents and UnsubscribeEvents attach and detach those handlers
 * through WeakEventManager, so the source holds them only weakly.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsClientDB.Models;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.AirCartTemplates
{
    [CropRecordsPCL.SRDITransient] 
	public class AirCartTemplate_Editor_ViewModel : ViewModelBase
	{
		#region Scripting Methods
		public override Type WPFViewType()
		{
	    	return typeof(AirCartTemplate_Editor_View);
		}
		#endregion

		#region Refs in the ScriptEditor
		private CropRecordsClientDB.AirCartTemplate aircarttemplate;
		public BindingList<AirCartTemplate_Editor_TankConfiguration_Row> TankConfigurationRows { get; set; } = new BindingList<AirCartTemplate_Editor_TankConfiguration_Row>();
		public BindingList<AirCartTemplate_Editor_MachineController_Row> MachineControllerRows { get; set; } = new BindingList<AirCartTemplate_Editor_MachineController_Row>();
		public BindingList<MachineControllerType> MachineControllerTypes { get; set; } = new BindingList<CropRecordsClientDB.MachineControllerType>();
		private string _Manufacturer;
		private string _Model;
		private string _Description;
		#endregion

		#region Methods
		/// <summary>
		/// App is assigned first because the rows and the event subscription read it. The template
		/// must be stored before the three property setters below, which read it.
		/// </summary>
		public void SetAirCartTemplate(CropRecordsApp _App, CropRecordsClientDB.AirCartTemplate aircarttemplate)
		{
		    App = _App;
		    this.aircarttemplate = aircarttemplate;
		    
		    // Each value equals the template's own, so the setters' compare-and-save finds no
		    // change and nothing is saved while loading.
		    Manufacturer = aircarttemplate.Manufacturer;
			Model = aircarttemplate.Model;
			Description = aircarttemplate.Description;
			
			ViewModelBase_Manager.ClearBindingList(TankConfigurationRows);
			ViewModelBase_Manager.ClearBindingList(MachineControllerRows);
			
			HeaderText = "Air Cart";
			
			LoadTanks(aircarttemplate);
			// Controller types load before the controller rows because each row is given the
			// MachineControllerTypes list.
			LoadMachineControllerTypes();
			LoadMachineControllers(aircarttemplate);
		}

		private void LoadTanks(CropRecordsClientDB.AirCartTemplate aircarttemplate)
		{
			ViewModelBase_Manager.ClearBindingList(TankConfigurationRows);
			foreach (var aircarttemplatetankconfiguration in AirCartTemplate_Manager.AirCartTemplateTankConfigurations(aircarttemplate, false))
				AddTankConfigurationRow(aircarttemplatetankconfiguration);
		}

		private void AddTankConfigurationRow(CropRecordsClientDB.AirCartTemplateTankConfiguration aircarttemplatetankconfiguration)
		{
			var row = new AirCartTemplate_Editor_TankConfiguration_Row();
			row.SetAirCartTankConfiguration(App, aircarttemplatetankconfiguration);
			TankConfigurationRows.Add(row);
		}

		private void LoadMachineControllerTypes()
		{
			ViewModelBase_Manager.ClearBindingList(MachineControllerTypes);
	
			foreach (var machinecontrollertype in MachineControllerType_Manager.MachineControllerTypes(aircarttemplate.DBInfo, false))
				MachineControllerTypes.Add(machinecontrollertype);
		}
		
		private void LoadMachineControllers(CropRecordsClientDB.AirCartTemplate aircarttemplate)
		{
			ViewModelBase_Manager.ClearBindingList(MachineControllerRows);
			foreach (var aircarttemplatemachinecontroller in AirCartTemplate_Manager.AirCartTemplateMachineControllers(aircarttemplate, false))
				AddMachineControllerRow(aircarttemplatemachinecontroller);
		}

		private void AddMachineControllerRow(CropRecordsClientDB.AirCartTemplateMachineController aircarttemplatemachinecontroller)
		{
			var row = new AirCartTemplate_Editor_MachineController_Row();
			row.SetAirCartTemplateMachineController(App, aircarttemplatemachinecontroller, MachineControllerTypes);
			MachineControllerRows.Add(row);
		}
		#endregion

		#region Properties
		public string Manufacturer
		{
			get { return _Manufacturer; }
			set
			{
				// The setter writes through: a changed manufacturer is stored on the template and
				// saved at once. Assigning the same value again does not save.
				_Manufacturer = value;
				if (aircarttemplate.Manufacturer != _Manufacturer)
				{
					aircarttemplate.Manufacturer = _Manufacturer;
					aircarttemplate.Save();
				}
			}
		}
		public string Model
		{
			get { return _Model; }
			set
			{
				// Same write-through as Manufacturer, for the model.
				_Model = value;
				if (aircarttemplate.Model != _Model)
				{
					aircarttemplate.Model = _Model;
					aircarttemplate.Save();
				}
			}
		}
		public string Description
		{
			get { return _Description; }
			set
			{
				// Same write-through as Manufacturer, for the description.
				_Description = value;
				if (aircarttemplate.Description != _Description)
				{
					aircarttemplate.Description = _Description;
					aircarttemplate.Save();
				}
			}
		}
		#endregion
		
		#region Commands
		public ICommand AddTankConfigurationCommand
		{
			get { return addTankConfigurationCommand ?? (addTankConfigurationCommand = new DelegateCommand(AddTankConfigurationAction)); }
		}
		ICommand addTankConfigurationCommand;
		/// <summary>
		/// Only creates and saves the record. The row appears when
		/// On_AirCartTemplateTankConfiguration_Event handles a Create event for this template.
		/// </summary>
		private void AddTankConfigurationAction()
		{
			var newrow = new AirCartTemplateTankConfiguration(aircarttemplate.DBInfo);
			newrow.AirCartTemplateID = aircarttemplate.AirCartTemplateID;
			newrow.Save();
		}
		
		public ICommand AddControllerCommand
		{
			get { return addcontrollercommand ?? (addcontrollercommand = new DelegateCommand(AddControllerAction)); }
		}
		ICommand addcontrollercommand;
		/// <summary>
		/// Only creates and saves the record. The row appears when
		/// On_AirCartTemplateMachineController_Event handles a Create event for this template.
		/// </summary>
		private void AddControllerAction()
		{
			var newrow = new AirCartTemplateMachineController(aircarttemplate.DBInfo);
			newrow.AirCartTemplateID = aircarttemplate.AirCartTemplateID;
			newrow.Save();
		}
		#endregion
		
		#region Cleanup
		public override void SubscribeEvents()
		{
			// Handlers are added only while SubscribedToEvents is false, so a repeat call after
			// the flag is set adds nothing twice. The base call runs either way.
			if (SubscribedToEvents == false)
			{
				WeakEventManager<CREventSource, AirCartTemplate_EventArgs>.AddHandler(App.crNotificationSource, "AirCartTemplate_Event", On_AirCartTemplate_Event);
				WeakEventManager<CREventSource, AirCartTemplateTankConfiguration_EventArgs>.AddHandler(App.crNotificationSource, "AirCartTemplateTankConfiguration_Event", On_AirCartTemplateTankConfiguration_Event);
				WeakEventManager<CREventSource, AirCartTemplateMachineController_EventArgs>.AddHandler(App.crNotificationSource, "AirCartTemplateMachineController_Event", On_AirCartTemplateMachineController_Event);	
			}
			base.SubscribeEvents();
		}
		
		public override void UnsubscribeEvents()
		{
			// Handlers are removed only while SubscribedToEvents is true. The base call runs
			// either way.
			if (SubscribedToEvents)
			{
				WeakEventManager<CREventSource, AirCartTemplate_EventArgs>.RemoveHandler(App.crNotificationSource, "AirCartTemplate_Event", On_AirCartTemplate_Event);
				WeakEventManager<CREventSource, AirCartTemplateTankConfiguration_EventArgs>.RemoveHandler(App.crNotificationSource, "AirCartTemplateTankConfiguration_Event", On_AirCartTemplateTankConfiguration_Event);
				WeakEventManager<CREventSource, AirCartTemplateMachineController_EventArgs>.RemoveHandler(App.crNotificationSource, "AirCartTemplateMachineController_Event", On_AirCartTemplateMachineController_Event);
			}
			base.UnsubscribeEvents();
		}
		#endregion
		
		#region Events / Inbound

		public void On_AirCartTemplate_Event(object Source, AirCartTemplate_EventArgs args)
		{
		}

		/// <summary>
		/// Events for other templates are ignored. Create loads the record by its ID and appends a
		/// row; Destroy removes and disposes every row with that configuration ID.
		/// </summary>
		public void On_AirCartTemplateTankConfiguration_Event(object Source, AirCartTemplateTankConfiguration_EventArgs args)
		{
			if (args.AirCartTemplateID == aircarttemplate.AirCartTemplateID)
			{
				if (args.EventTypeVerb == CREventTypeVerb.Create)
				{
					var aircarttemplatetankconfiguration = new CropRecordsClientDB.AirCartTemplateTankConfiguration(aircarttemplate.DBInfo, args.AirCartTemplateTankConfigurationID);
					AddTankConfigurationRow(aircarttemplatetankconfiguration);
					return;
				}
				
				if (args.EventTypeVerb == CREventTypeVerb.Destroy)
				{
					// remove from container.
					foreach (var row in TankConfigurationRows.Where(t => t.AirCartTemplateTankConfigurationID == args.AirCartTemplateTankConfigurationID).ToList())
					{
						TankConfigurationRows.Remove(row);
						row.Dispose();
					}
				}
			}
		}
		/// <summary>
		/// Follows the same pattern as the tank handler, keyed on
		/// AirCartTemplateMachineControllerID. ToList again takes a snapshot before the rows are
		/// removed.
		/// </summary>
		public void On_AirCartTemplateMachineController_Event(object Source, AirCartTemplateMachineController_EventArgs args)
		{
			if (args.AirCartTemplateID == aircarttemplate.AirCartTemplateID)
			{
				if (args.EventTypeVerb == CREventTypeVerb.Create)
				{
					var aircarttemplatemachinecontroller = new CropRecordsClientDB.AirCartTemplateMachineController(aircarttemplate.DBInfo, args.AirCartTemplateMachineControllerID);
					AddMachineControllerRow(aircarttemplatemachinecontroller);
					return;
				}
				
				if (args.EventTypeVerb == CREventTypeVerb.Destroy)
				{
					// remove from container.
					foreach (var row in MachineControllerRows.Where(t => t.AirCartTemplateMachineControllerID == args.AirCartTemplateMachineControllerID).ToList())
					{
						MachineControllerRows.Remove(row);
						row.Dispose();
					}
				}
			}
		}
		#endregion
	}
}
