/*
 * Version 4 record, the first here that also implements IMachineControllerTypeProperties. It adds
 * SettingsJson and keeps version 3's members, opt-in serialization and the RowID alias.
 */
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsPCL.Models.MachineControllerType;

/// <summary>
/// Machine controller type that is used by software that operate on a machine.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class Obj_MachineControllerType_V4 : ISyncObject, IMachineControllerTypeProperties {
	/// <summary>
	/// Sync code that assigns a row id through RowID also changes the serialized
	/// MachineControllerTypeID.
	/// </summary>
	public Guid RowID {
		get => MachineControllerTypeID;
		set => MachineControllerTypeID = value;
	}

	[JsonProperty] public Guid MachineControllerTypeID { get; set; }

	[JsonProperty] public string MachineControllerName { get; set; }

	[JsonProperty] public string Description { get; set; }

	[JsonProperty] public string Manufacturer { get; set; }

	[JsonProperty] public string ControllerVersion { get; set; }

	[JsonProperty] public string PrescriptionTemplate { get; set; }

	[JsonProperty] public bool Obsolete { get; set; }
	[JsonProperty] public string Polygons { get; set; }

	[JsonProperty] public bool NoCharsInName { get; set; }

	[JsonProperty] public bool NoCharsInFieldOrCrop { get; set; }

	/// <summary>
	/// Stored as a plain string; this class neither parses nor checks its content.
	/// </summary>
	[JsonProperty] public string SettingsJson { get; set; }

	/// <summary>
	/// Same defaults as earlier versions but written with string.Empty, plus an empty SettingsJson.
	/// </summary>
	public Obj_MachineControllerType_V4 () {
		MachineControllerTypeID = Guid.Empty;
		MachineControllerName = string.Empty;
		Description = string.Empty;
		Manufacturer = string.Empty;
		ControllerVersion = string.Empty;
		PrescriptionTemplate = string.Empty;
		Obsolete = false;
		Polygons = string.Empty;
		NoCharsInName = false;
		NoCharsInFieldOrCrop = false;
		SettingsJson = string.Empty;
	}
}
