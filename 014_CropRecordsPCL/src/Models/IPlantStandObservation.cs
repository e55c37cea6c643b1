/*
 * Records one plant stand observation on a field and crop planting. It holds counts and averages
 * for five zones and for the whole field, and each of these has a file reference ID, an
 * IFileReference and a FileRefRot value. The linked planting, contact and field objects are
 * get-only while their IDs are settable, so this interface changes those links only through the
 * IDs. Save and Delete return void, while Load and Reload return bool.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IPlantStandObservation
    {
        bool Complete { get; set; }

        ICropPlanting ICropPlanting { get; }

        System.Guid CropPlantingID { get; set; }

        IFarmContact IFarmContact { get; }

        System.Guid FarmContactID { get; set; }

        IField IField { get; }

        IFileReference IFieldFileReference { get; set; }

        System.Guid FieldID { get; set; }

        System.Guid FieldOperationID { get; set; }

        System.Guid FieldWorkOrderID { get; set; }

        System.Guid FileReferenceIDField { get; set; }

        /// <summary>
        /// Zones 1 to 5 each repeat one shape: a FileReferenceID Guid, an IFileReference, a
        /// FileRefRot double, a counts string and a PlantStand double. Keep all five in step when
        /// adding a member.
        /// </summary>
        System.Guid FileReferenceIDZone1 { get; set; }

        System.Guid FileReferenceIDZone2 { get; set; }

        System.Guid FileReferenceIDZone3 { get; set; }

        System.Guid FileReferenceIDZone4 { get; set; }

        System.Guid FileReferenceIDZone5 { get; set; }

        IFileReference IFileReferenceZone1 { get; set; }

        IFileReference IFileReferenceZone2 { get; set; }

        IFileReference IFileReferenceZone3 { get; set; }

        IFileReference IFileReferenceZone4 { get; set; }

        IFileReference IFileReferenceZone5 { get; set; }

        double FileRefRotField { get; set; }

        double FileRefRotZone1 { get; set; }

        double FileRefRotZone2 { get; set; }

        double FileRefRotZone3 { get; set; }

        double FileRefRotZone4 { get; set; }

        double FileRefRotZone5 { get; set; }

        System.Guid GPSLocationID { get; set; }

        string Notes { get; set; }

        /// <summary>
        /// The observation date is kept as a long tick count rather than a DateTime.
        /// </summary>
        long ObservationDateTicks { get; set; }

        double PlantStandAvg { get; set; }

        string PlantStandCountLength { get; set; }

        /// <summary>
        /// A get-only pair of a number and a unit string that sits alongside the settable
        /// PlantStandCountLength string, and this interface offers no way to set the pair directly.
        /// </summary>
        Tuple<double, string> PlantStandCountLengthAndUnit { get; }

        string PlantStandCountsZone1 { get; set; }

        string PlantStandCountsZone2 { get; set; }

        string PlantStandCountsZone3 { get; set; }

        string PlantStandCountsZone4 { get; set; }

        string PlantStandCountsZone5 { get; set; }

        Guid PlantStandObservationID { get; set; }

        string PlantStandUnit { get; set; }

        double PlantStandZone1 { get; set; }

        double PlantStandZone2 { get; set; }

        double PlantStandZone3 { get; set; }

        double PlantStandZone4 { get; set; }

        double PlantStandZone5 { get; set; }

        string RowSpacing { get; set; }

        Tuple<double, string> RowSpacingAndUnit { get; }

        void Delete();

        void Delete(bool AddRevision);

        bool Load(Guid PlantStandObservationIDToLoad);

        bool Reload();

        Guid RowID();

        void Save();
    }
}
