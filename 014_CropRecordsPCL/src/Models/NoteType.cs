/*
 * Lists the kinds of record a note can belong to; Undefined is value 0, so an unset NoteType reads
 * as Undefined.
 */
namespace CropRecordsPCL.Models
{
    public enum NoteType
    {
        Undefined,
        FieldNote,
        FarmNote,
        FieldOperationNote,
        FieldWorkOrderNote,
        EquipmentNote,
        VariableRatePrescriptionNote,
        CropPlantingNote,
        StorageLocationNote,
        WeedObservationNote,
        PlantStandObservationNote,
        VRZoneObservationNote,
        ElnoRexCropPlantingNote
    }
}
