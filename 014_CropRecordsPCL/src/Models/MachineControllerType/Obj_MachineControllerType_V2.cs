/*
 * Version 2 of the machine controller type record, matching version 1 plus PrescriptionTemplate.
 * Serialization is opt-in, so RowID stays out of the JSON and only forwards to
 * MachineControllerTypeID.
 */
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsPCL.Models.MachineControllerType;

/// <summary>
/// Machine controller type that is used by software that operate on a machine.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class Obj_MachineControllerType_V2 : ISyncObject {
	public Guid RowID {
		get => MachineControllerTypeID;
		set => MachineControllerTypeID = value;
	}

	[JsonProperty] public Guid MachineControllerTypeID { get; set; }

	[JsonProperty] public string MachineControllerName { get; set; }

	[JsonProperty] public string Description { get; set; }

	[JsonProperty] public string Manufacturer { get; set; }

	[JsonProperty] public string ControllerVersion { get; set; }

	/// <summary>
	/// When incoming JSON lacks this member, Json.NET leaves the empty string from the constructor
	/// in place.
	/// </summary>
	[JsonProperty] public string PrescriptionTemplate { get; set; }

	[JsonProperty] public bool Obsolete { get; set; }

	/// <summary>
	/// Uses the same defaults as version 1, with PrescriptionTemplate also set to empty.
	/// </summary>
	public Obj_MachineControllerType_V2() {
		MachineControllerTypeID = Guid.Empty;
		MachineControllerName = "";
		Description = "";
		Manufacturer = "";
		ControllerVersion = "";
		PrescriptionTemplate = "";
		Obsolete = false;
	}
}
