/*
 * Version 3 record, extending version 2 with Polygons text and two naming flags. RowID again
 * aliases the key and is left out of the opt-in JSON.
 */
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsPCL.Models.MachineControllerType;

/// <summary>
/// Machine controller type that is used by software that operate on a machine.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class Obj_MachineControllerType_V3 : ISyncObject {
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

	/// <summary>
	/// Held as raw text; this class does not parse its content.
	/// </summary>
	[JsonProperty] public string Polygons { get; set; }

	/// <summary>
	/// Both flags default to false, and this class only stores them; any effect comes from code
	/// that reads the record.
	/// </summary>
	[JsonProperty] public bool NoCharsInName { get; set; }

	[JsonProperty] public bool NoCharsInFieldOrCrop { get; set; }

	/// <summary>
	/// Sets every string to empty and every flag to false, so the object is fully populated before
	/// deserialization fills in whatever the JSON carries.
	/// </summary>
	public Obj_MachineControllerType_V3() {
		MachineControllerTypeID = Guid.Empty;
		MachineControllerName = "";
		Description = "";
		Manufacturer = "";
		ControllerVersion = "";
		PrescriptionTemplate = "";
		Obsolete = false;
		Polygons = "";
		NoCharsInName = false;
		NoCharsInFieldOrCrop = false;
	}
}
