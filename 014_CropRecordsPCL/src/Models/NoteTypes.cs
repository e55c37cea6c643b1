/*
 * Maps each listed note type to its display label in a frozen dictionary built once at type
 * initialisation, giving read-only lookups. A NoteType missing from this table throws on indexer
 * access.
 */
using System.Collections.Frozen;

namespace CropRecordsPCL.Models;

public static class NoteTypes
{
    /// <summary>
    /// Adding an entry with a key that is already present throws when the type initialises.
    /// </summary>
    public static readonly FrozenDictionary<NoteType, string> Labels = new Dictionary<NoteType, string>
    {
        { NoteType.Undefined, "Undefined" },
        { NoteType.FieldNote, "Field" },
        { NoteType.FarmNote, "Farm" },
        { NoteType.FieldOperationNote, "Field Operation" },
        { NoteType.FieldWorkOrderNote, "Field Work Order" },
        { NoteType.EquipmentNote, "Equipment" },
        { NoteType.VariableRatePrescriptionNote, "Variable Rate Prescription" },
        { NoteType.CropPlantingNote, "Crop Planting" },
        { NoteType.WeedObservationNote, "Weed Observation" },
        { NoteType.PlantStandObservationNote, "Plant Stand Observation" },
        { NoteType.VRZoneObservationNote, "Variable Rate Zone Observation" },
        { NoteType.ElnoRexCropPlantingNote, "SWAT CAM CropPlanting" }
    }.ToFrozenDictionary();
    
}
