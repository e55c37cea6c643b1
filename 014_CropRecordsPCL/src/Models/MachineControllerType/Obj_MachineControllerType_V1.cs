/*
 * Version 1 shape of a synced machine controller type record. Opt-in serialization writes only
 * members marked JsonProperty, so RowID is not written and instead aliases MachineControllerTypeID
 * for ISyncObject.
 */
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsPCL.Models.MachineControllerType;

/// <summary>
/// Machine controller type that is used by software that operate on a machine.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class Obj_MachineControllerType_V1 : ISyncObject {
	/// <summary>
	/// Setting RowID writes MachineControllerTypeID, so the two always hold the same value.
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

	[JsonProperty] public bool Obsolete { get; set; }

	/// <summary>
	/// New instances start with an empty Guid key, empty strings and Obsolete false, so no string
	/// is null until a caller sets one.
	/// </summary>
	public Obj_MachineControllerType_V1() {
		MachineControllerTypeID = Guid.Empty;
		MachineControllerName = "";
		Description = "";
		Manufacturer = "";
		ControllerVersion = "";
		Obsolete = false;
	}
}
