/*
 * Edits machine controller types: one row view model per MachineControllerType, plus a list view
 * model that owns the rows. Each row caches the entity's fields; when a setter sees a changed
 * value it writes that value to the entity (or to its settings through MutateSettings) and saves
 * at once. The list view model never adds or removes rows directly after loading. Adding and
 * deleting only save entities, and rows follow the MachineControllerType notifications received
 * after SubscribeEvents. SetApp must come before SubscribeEvents, because the subscription reads
 * App.crNotificationSource.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Views.Controls;
using CropRecordsClientDB;
using CropRecordsClientDB.Models;
using CropRecordsPCL;
using CropRecordsPCL.Models.MachineControllerType;
using CropRecordsWPF;
using MachineControllers = CropRecordsPCL.SwatConstants.MachineControllers;
using ShapefileFormat = CropRecordsPCL.SwatConstants.MachineControllers.ShapefileFormats.ShapefileFormat;
using ExportFormat = CropRecordsPCL.SwatConstants.MachineControllers.ExportFormats.ExportFormat;

namespace DalbeZo.Views.EditDropDowns.MachineControllerTypesNS;

public class MachineControllerTypeEditor_Row_ViewModel 
	: ViewModelBase
{
	/// <summary>
	/// Flags for the two per-row flyouts; the parent view model's commands flip them.
	/// </summary>
	public bool ShapefileFormatsFlyoutOpen { get => _shapefileFormatsFlyoutOpen; set => SetProperty(ref _shapefileFormatsFlyoutOpen, value); }
	public bool ExportPathTemplateFlyoutOpen { get => _exportPathTemplateFlyoutOpen; set => SetProperty(ref _exportPathTemplateFlyoutOpen, value); }

	/// <summary>
	/// Guid.Empty until SetMachineControllerType has supplied an entity.
	/// </summary>
	public Guid MachineControllerTypeId =>
		_machineController != null ? _machineController.MachineControllerTypeID : Guid.Empty;

	/// <summary>
	/// Like the other plain string properties below, this raises no change notification and saves
	/// only when the text differs from the entity's value. It needs SetMachineControllerType to
	/// have run first.
	/// </summary>
	public string MachineControllerName
	{
		get => _machineControllerName;
		set
		{
			_machineControllerName = value;

			if (_machineController.MachineControllerName != _machineControllerName)
			{
				_machineController.MachineControllerName = _machineControllerName;
				_machineController.Save();
			}
		}
	}

	public string Manufacturer
	{
		get => _manufacturer;
		set
		{
			_manufacturer = value;

			if (_machineController.Manufacturer != _manufacturer)
			{
				_machineController.Manufacturer = _manufacturer;

				_machineController.Save();
			}
		}
	}

	public string Polygons
	{
		get => _polygons;
		set
		{
			_polygons = value;

			if (_machineController.Polygons != _polygons)
			{
				_machineController.Polygons = _polygons;
				_machineController.Save();
			}
		}
	}

	public string ControllerVersion
	{
		get => _controllerVersion;
		set
		{
			_controllerVersion = value;

			if (_machineController.ControllerVersion != _controllerVersion)
			{
				_machineController.ControllerVersion = _controllerVersion;

				_machineController.Save();
			}
		}
	}

	public string Description
	{
		get => _description;
		set
		{
			_description = value;

			if (_machineController.Description != _description)
			{
				_machineController.Description = _description;

				_machineController.Save();
			}
		}
	}

	public string PrescriptionTemplate
	{
		get => _prescriptionTemplate;
		set
		{
			_prescriptionTemplate = value;

			if (_machineController.PrescriptionTemplate != _prescriptionTemplate)
			{
				_machineController.PrescriptionTemplate = _prescriptionTemplate;

				_machineController.Save();
			}
		}
	}

	/// <summary>
	/// The enum is stored in the settings as its int value. The save and the refresh of the display
	/// text happen only when SetProperty reports a change.
	/// </summary>
	public ShapefileFormat ShapefileFormat
	{
		get => _shapefileFormat;
		set
		{
			if (SetProperty(ref _shapefileFormat, value))
			{
				_machineController.MutateSettings(s =>
				{
					s.ShapefileFormats = (int)value;
				});
				_machineController.Save();

				RaisePropertyChanged(nameof(ShapefileFormatText));
			}
		}
	}

	/// <summary>
	/// Derived from ShapefileFormat, so its notification is raised by that setter rather than here.
	/// </summary>
	public string ShapefileFormatText
	{
		get => MachineControllers.ShapefileFormats.ShapefileFormatName(ShapefileFormat);
	}

	public bool Interpolated
	{
		get => _interpolated;
		set
		{
			if (SetProperty(ref _interpolated, value))
			{
				_machineController.MutateSettings(s =>
				{
					s.Interpolated = value;
				});
				_machineController.Save();
			}
		}
	}

	public bool AllowInterpolationOverride
	{
		get => _allowInterpolationOverride;
		set
		{
			if (SetProperty(ref _allowInterpolationOverride, value))
			{
				_machineController.MutateSettings(s =>
				{
					s.AllowInterpolationOverride = value;
				});
				_machineController.Save();
			}
		}
	}

	public bool AllowShapefileFormatOverride
	{
		get => _allowShapefileFormatOverride;
		set
		{
			if (SetProperty(ref _allowShapefileFormatOverride, value))
			{
				_machineController.MutateSettings(s =>
				{
					s.AllowShapefileFormatOverride = value;
				});
				_machineController.Save();
			}
		}
	}

	public string ExportPathTemplate
	{
		get => _exportPathTemplate;
		set
		{
			if (SetProperty(ref _exportPathTemplate, value))
			{
				_machineController.MutateSettings(s =>
				{
					// A null template is stored as an empty string in the settings.
					s.ExportPathTemplate = value ?? "";
				});
				_machineController.Save();
			}
		}
	}

	public bool Zipped
	{
		get => _zipped;
		set
		{
			if (SetProperty(ref _zipped, value))
			{
				_machineController.MutateSettings(s =>
				{
					s.RequiresZippedOutput = value;
				});
				_machineController.Save();
			}
		}
	}

	public string ExportFormatsText
	{
		get => _exportFormatsText;
		set => SetProperty(ref _exportFormatsText, value);
	}

	/// <summary>
	/// Every read builds a fresh collection from the full list of known shapefile formats.
	/// </summary>
	public ObservableCollection<ShapefileFormat> ShapefileFormats
	{
		get => new ObservableCollection<ShapefileFormat>(MachineControllers.ShapefileFormats.All);
	}

	/// <summary>
	/// Holds one toggle item per known export format; LoadExportFormats rebuilds it.
	/// </summary>
	public ObservableCollection<MultiSelectComboBoxItem<ExportFormat>> ExportFormats { get; } = new ObservableCollection<MultiSelectComboBoxItem<ExportFormat>>();

	/// <summary>
	/// Fills the backing fields directly instead of going through the setters, so loading saves
	/// nothing; notifications for the listed properties are raised once at the end. This must run
	/// before any setter, since the setters dereference _machineController.
	/// </summary>
	public void SetMachineControllerType(MachineControllerType machineControllerType, CropRecordsApp app)
	{
		App = app;
		
		_machineController = machineControllerType;

		_machineControllerName = machineControllerType.MachineControllerName;
		_manufacturer = machineControllerType.Manufacturer;
		_controllerVersion = machineControllerType.ControllerVersion;
		_description = machineControllerType.Description;
		_prescriptionTemplate = machineControllerType.PrescriptionTemplate;
		_polygons = machineControllerType.Polygons;

		LoadExportFormats();

		var settings = _machineController.GetSettings();
		// The stored int is cast straight back to the enum, mirroring the cast in the
		// ShapefileFormat setter.
		_shapefileFormat = (ShapefileFormat)settings.ShapefileFormats;
		_allowShapefileFormatOverride = settings.AllowShapefileFormatOverride;
		_exportPathTemplate = settings.ExportPathTemplate;
		_interpolated = settings.Interpolated;
		_allowInterpolationOverride = settings.AllowInterpolationOverride;
		_zipped = settings.RequiresZippedOutput;

		RaisePropertyChanged(nameof(MachineControllerName));
		RaisePropertyChanged(nameof(Manufacturer));
		RaisePropertyChanged(nameof(ControllerVersion));
		RaisePropertyChanged(nameof(Description));
		RaisePropertyChanged(nameof(PrescriptionTemplate));
		RaisePropertyChanged(nameof(Polygons));
		RaisePropertyChanged(nameof(ExportFormats));
		RaisePropertyChanged(nameof(ShapefileFormat));
		RaisePropertyChanged(nameof(Zipped));
		RaisePropertyChanged(nameof(ShapefileFormatText));
		RaisePropertyChanged(nameof(ExportFormatsText));
	}

	/// <summary>
	/// Clearing first lets a repeat call rebuild the list rather than duplicate it. Each item
	/// starts selected when its format is in the entity's export formats at load time.
	/// </summary>
	private void LoadExportFormats()
	{
		ExportFormats.Clear();

		var selected = _machineController.GetExportFormats();

		// Populate every known export format as a toggle row
		foreach (var kv in MachineControllers.ExportFormats.All)
		{
			ExportFormat format = kv.Key;
			string displayName = kv.Value;

			var item = new MultiSelectComboBoxItem<ExportFormat>(
				displayName,
				selected.Contains(format),
				format);

			// Toggles are written through to the entity immediately. The current formats are
			// re-read before each add or remove, so a repeated true or false only changes the
			// entity once.
			item.PropertyChanged += (s, e) =>
			{
				// Changes to properties other than IsSelected are ignored.
				if (e.PropertyName != nameof(item.IsSelected))
					return;

				if (item.IsSelected)
				{
					if (!_machineController.GetExportFormats().Contains(item.Item))
					{
						_machineController.AddExportFormat(item.Item);
						_machineController.Save();

						SetExportFormatsText();
					}
				}
				else
				{
					if (_machineController.GetExportFormats().Contains(item.Item))
					{
						_machineController.RemoveExportFormat(item.Item);
						_machineController.Save();
						SetExportFormatsText();
					}
				}
			};

			ExportFormats.Add(item);
		}

		// Run once after all items exist so that the summary matches the initial selection.
		SetExportFormatsText();
	}

	/// <summary>
	/// Joins the Value of every selected item with ", ". For example, selected values A and B give
	/// "A, B", and no selection gives "None selected".
	/// </summary>
	private void SetExportFormatsText()
	{
		var selectedNames = ExportFormats
			.Where(x => x.IsSelected)
			.Select(x => x.Value)
			.ToList();

		if (selectedNames.Count == 0)
			ExportFormatsText = "None selected";
		else
			ExportFormatsText = string.Join(", ", selectedNames);
	}

	/// <summary>
	/// Created on first access and then reused.
	/// </summary>
	public ICommand DeleteButtonPressed =>
		_deleteButtonPressed ??= new DelegateCommand(DeleteButtonCommand);

	/// <summary>
	/// A soft delete: answering Yes marks the entity Obsolete and saves it, and any other answer
	/// changes nothing. The row itself is removed when the resulting Update notification reaches
	/// the list view model.
	/// </summary>
	private void DeleteButtonCommand()
	{
		if (MessageBoxResult.Yes == System.Windows.MessageBox.Show(
				"Are you sure you want to delete?",
				"Confirm Delete!",
				MessageBoxButton.YesNo))
		{
			_machineController.Obsolete = true;
			_machineController.Save();
		}
	}

	private bool _shapefileFormatsFlyoutOpen;
	private bool _exportPathTemplateFlyoutOpen;
	private MachineControllerType _machineController;
	private string _machineControllerName;
	private string _manufacturer;
	private string _polygons;
	private string _controllerVersion;
	private string _description;
	private string _prescriptionTemplate;
	/// <summary>
	/// Starts empty rather than null; SetMachineControllerType replaces it with the stored
	/// template.
	/// </summary>
	private string _exportPathTemplate = string.Empty;
	private ShapefileFormat _shapefileFormat;
	private bool _interpolated;
	private bool _allowInterpolationOverride;
	private bool _allowShapefileFormatOverride;
	private bool _zipped;
	/// <summary>
	/// Matches the text SetExportFormatsText produces for an empty selection.
	/// </summary>
	private string _exportFormatsText = "None selected";
	private ICommand _deleteButtonPressed;
}

[CropRecordsPCL.SRDITransient]
public class MachineControllerTypeEditor_ViewModel
	: ViewModelBase
{
	/// <summary>
	/// Supplies the UserDBInfo used to query, create and reload MachineControllerType entities.
	/// </summary>
	private CropRecordsClientDB.CRDataContext dataContext;
	private ICommand addCommand;

	public MachineControllerTypeEditor_ViewModel (CropRecordsClientDB.CRDataContext dataContext)
	{
		this.dataContext = dataContext;
		MachineControllerItemLists = new BindingList<MachineControllerTypeEditor_Row_ViewModel> ();
	}

	/// <summary>
	/// Names the WPF view type that displays this view model.
	/// </summary>
	public override Type WPFViewType ()
	{
		return typeof (MachineControllerTypeEditorView);
	}

	public BindingList<MachineControllerTypeEditor_Row_ViewModel> MachineControllerItemLists { get; set; }

	/// <summary>
	/// Help text describing the placeholders accepted in a prescription template.
	/// </summary>
	public string TemplateInformationString {
		get {
			return "{NDF} - N, D, or F" + Environment.NewLine + "{FieldName} - FieldName Abbreviation" + Environment.NewLine + "{Crop} - CropName" + Environment.NewLine + "{YYYY} - 4 digit year of prescription export date" + Environment.NewLine + "{MMM} - 3 character month of prescription export date" + Environment.NewLine + "{MMMM} - Full month name" + Environment.NewLine + "{Apr_Oct} - Apr or Oct depending on spring or fall" + Environment.NewLine + "{CropYear} - CropYear" + Environment.NewLine;
		}
	}

	/// <summary>
	/// Help text for the export path template. Periods separate directories, as in the example
	/// format and its two sample output paths.
	/// </summary>
	public string ShapefileExportFolderFormatInformationString {
		get {
			return "Shapefile Export Folder Formats:\r\n\r\n" +
					"Any text may be entered along with the following parameters which will be replaced when exporting shapefiles. Indicate separate directories with a period.\r\n\r\n" +
					"{Controller} - Machine Controller Name\r\n" +
					"{field} - Field Name\r\n" +
					"{field-short} - Short Field Name\r\n" +
					"{farm} - Farm Name\r\n" +
					"{farm-short} - Short Farm Name\r\n" +
					"{file} - Prescription File Name\r\n" +
					"{YYYY} - Prescription Export Year\r\n" +
					"{merged} - 'MERGED' if prescriptions are grouped, otherwise blank. Extra separators may be added within the braces and will be retained, only 'merged' will be replaced. \r\n\r\n" +
					"Example Format: {farm}.{field}{_merged}.Rx.{controller} \r\n" +
					"Example Output paths: \r\n" +
					"Single Rx: HappyFarms\\(1) North End\\Rx\\Pro-700\\<prescription files>\r\n" +
					"Merged Rx: HappyFarms\\(1) North End_MERGED\\Rx\\Pro-700\\<prescription files> (will write to each grouped field folder)\r\n";
		}
	}

	/// <summary>
	/// App is assigned before LoadData because each new row receives it.
	/// </summary>
	public void SetApp (CropRecordsApp app)
	{
		App = app;

		LoadData ();
		HeaderText = "Machine Controllers";
	}

	/// <summary>
	/// Clears and rebuilds every row from the query result, which is sorted with its elements'
	/// default ordering first.
	/// </summary>
	public void LoadData ()
	{
		MachineControllerItemLists.Clear ();

		var array = MachineControllerType_Manager.MachineControllerTypes (dataContext.UserDBInfo, false);
		array.Sort ();

		foreach (var item in array) {
			var vm = new MachineControllerTypeEditor_Row_ViewModel ();
			vm.SetMachineControllerType (item, App);
			MachineControllerItemLists.Add (vm);
		}
	}

	public ICommand AddCommand {
		get { return addCommand ?? (addCommand = new DelegateCommand (AddButtonCommand)); }
	}

	/// <summary>
	/// Only creates and saves a new entity; it adds no row itself. A row appears through
	/// On_MachineControllerType_Event when a Create notification arrives for a non-obsolete entity.
	/// </summary>
	void AddButtonCommand ()
	{
		var harvestOperationType = new MachineControllerType (dataContext.UserDBInfo);
		harvestOperationType.Save ();
	}

	#region NotificationEvents

	/// <summary>
	/// The SubscribedToEvents check stops the handler from being added a second time while already
	/// subscribed. WeakEventManager keeps the notification source from holding this view model
	/// alive.
	/// </summary>
	public override void SubscribeEvents ()
	{
		if (!SubscribedToEvents) {
			WeakEventManager<CREventSource, MachineControllerType_EventArgs>.AddHandler (App.crNotificationSource, "MachineControllerType_Event", On_MachineControllerType_Event);
		}

		base.SubscribeEvents ();
	}

	/// <summary>
	/// The handler is removed only when currently subscribed, mirroring SubscribeEvents.
	/// </summary>
	public override void UnsubscribeEvents ()
	{
		if (SubscribedToEvents) {
			WeakEventManager<CREventSource, MachineControllerType_EventArgs>.RemoveHandler (App.crNotificationSource, "MachineControllerType_Event", On_MachineControllerType_Event);
		}

		base.UnsubscribeEvents ();
	}

	/// <summary>
	/// Each notification reloads the entity by ID rather than trusting local state. Create adds a
	/// row unless the entity is obsolete. Update removes rows only when the entity has become
	/// obsolete; other updates leave the list alone. Destroy removes rows without reloading. For
	/// example, the row Delete button saves Obsolete = true, the Update branch sees it, and the row
	/// is dropped.
	/// </summary>
	public void On_MachineControllerType_Event (object Source, MachineControllerType_EventArgs args)
	{
		if (args.EventTypeVerb == CREventTypeVerb.Create) {
			var cert = new MachineControllerType (dataContext.UserDBInfo, args.MachineControllerTypeID);
			if (cert.Obsolete == false) {
				var vm = new MachineControllerTypeEditor_Row_ViewModel ();
				vm.SetMachineControllerType (cert, App);
				MachineControllerItemLists.Add (vm);
			}
		} else if (args.EventTypeVerb == CREventTypeVerb.Update) {
			var cert = new MachineControllerType (dataContext.UserDBInfo, args.MachineControllerTypeID);
			if (cert.Obsolete) {
				RemoveMachineControllerTypeFromList (args.MachineControllerTypeID);
			}
		} else if (args.EventTypeVerb == CREventTypeVerb.Destroy) {
			RemoveMachineControllerTypeFromList (args.MachineControllerTypeID);
		}
	}

	/// <summary>
	/// Matches are gathered first and removed afterwards, so the BindingList is not changed while
	/// it is being enumerated. Every row with the ID is removed, duplicates included.
	/// </summary>
	private void RemoveMachineControllerTypeFromList (Guid machineControllerTYpeID)
	{
		var removeList = new List<MachineControllerTypeEditor_Row_ViewModel> ();

		foreach (var vm in MachineControllerItemLists) {
			if (vm.MachineControllerTypeId == machineControllerTYpeID) {
				removeList.Add (vm);
			}
		}

		foreach (var vm in removeList) {
			MachineControllerItemLists.Remove (vm);
		}
	}

	#endregion

	#region ToggleShapefileFormatsCommand

	/// <summary>
	/// Each read of this property returns a new command. The command flips the row's flag and
	/// returns a completed task to satisfy RelayCommand's asynchronous delegate.
	/// </summary>
	public RelayCommand<MachineControllerTypeEditor_Row_ViewModel> OpenShapefileFormatsCommand => new RelayCommand<MachineControllerTypeEditor_Row_ViewModel>(row =>
	{
		row.ShapefileFormatsFlyoutOpen = !row.ShapefileFormatsFlyoutOpen;
		return Task.CompletedTask; 
	});
	#endregion

	#region OpenExportPathTemplateCommand

	/// <summary>
	/// Works the same way as OpenShapefileFormatsCommand, but toggles the export path template
	/// flyout.
	/// </summary>
	public RelayCommand<MachineControllerTypeEditor_Row_ViewModel> OpenExportPathTemplateCommand => new RelayCommand<MachineControllerTypeEditor_Row_ViewModel>(row =>
	{
		row.ExportPathTemplateFlyoutOpen = !row.ExportPathTemplateFlyoutOpen;
		return Task.CompletedTask;
	});
	#endregion

	#region disposal

	/// <summary>
	/// The row list is cleared through ViewModelBase_Manager before the base disposal runs.
	/// </summary>
	public override void Dispose ()
	{
		ViewModelBase_Manager.ClearBindingList (MachineControllerItemLists);
		base.Dispose ();
	}

	#endregion
}
