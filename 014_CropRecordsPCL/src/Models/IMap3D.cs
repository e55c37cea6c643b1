
/*
 * Declares a 3D map record for one field and crop planting with six numbered slots, 1 to 6. Each
 * slot has a map file, two legend files, a caption and a map type. The record also holds a
 * completion flag, a direction, notes and its creation time as a long. Every file appears twice,
 * as a Guid id and as an IFileReference object.
 */
namespace CropRecordsPCL.Models
{
   public interface IMap3D
   {
      bool Complete { get; set; }
      ICropPlanting ICropPlanting { get; set; }
      Guid CropPlantingID { get; set; }
      long DateCreatedTicks { get; set; }
      int Direction { get; set; }
      /// <summary>
      /// IFarmContact is read-only here while FarmContactID is settable, so this interface changes
      /// the contact only through its id.
      /// </summary>
      IFarmContact IFarmContact { get; }
      Guid FarmContactID { get; set; }
      IField IField { get; set; }
      Guid FieldID { get; set; }
      /// <summary>
      /// The interface does not tie these ids to the matching FileReference1 to FileReference6
      /// objects, so setting one does not by itself promise that the other changes.
      /// </summary>
      Guid FileReferenceID1 { get; set; }
      Guid FileReferenceID2 { get; set; }
      Guid FileReferenceID3 { get; set; }
      Guid FileReferenceID4 { get; set; }
      Guid FileReferenceID5 { get; set; }
      Guid FileReferenceID6 { get; set; }
      IFileReference FileReference1 { get; set; }
      IFileReference FileReference2 { get; set; }
      IFileReference FileReference3 { get; set; }
      IFileReference FileReference4 { get; set; }
      IFileReference FileReference5 { get; set; }
      IFileReference FileReference6 { get; set; }
      Guid LegendFileReferenceID1 { get; set; }
      Guid LegendFileReferenceID2 { get; set; }
      Guid LegendFileReferenceID3 { get; set; }
      Guid LegendFileReferenceID4 { get; set; }
      Guid LegendFileReferenceID5 { get; set; }
      Guid LegendFileReferenceID6 { get; set; }
      /// <summary>
      /// The b-suffixed legend ids form a second set of six, matching the unsuffixed legend ids
      /// slot for slot.
      /// </summary>
      Guid LegendFileReferenceIDb1 { get; set; }
      Guid LegendFileReferenceIDb2 { get; set; }
      Guid LegendFileReferenceIDb3 { get; set; }
      Guid LegendFileReferenceIDb4 { get; set; }
      Guid LegendFileReferenceIDb5 { get; set; }
      Guid LegendFileReferenceIDb6 { get; set; }
      IFileReference LegendFileReference1 { get; set; }
      IFileReference LegendFileReference2 { get; set; }
      IFileReference LegendFileReference3 { get; set; }
      IFileReference LegendFileReference4 { get; set; }
      IFileReference LegendFileReference5 { get; set; }
      IFileReference LegendFileReference6 { get; set; }
      IFileReference LegendFileReferenceb1 { get; set; }
      IFileReference LegendFileReferenceb2 { get; set; }
      IFileReference LegendFileReferenceb3 { get; set; }
      IFileReference LegendFileReferenceb4 { get; set; }
      IFileReference LegendFileReferenceb5 { get; set; }
      IFileReference LegendFileReferenceb6 { get; set; }
      Guid Map3DID { get; set; }
      string MapCaption1 { get; set; }
      string MapCaption2 { get; set; }
      string MapCaption3 { get; set; }
      string MapCaption4 { get; set; }
      string MapCaption5 { get; set; }
      string MapCaption6 { get; set; }
      string MapType1 { get; set; }
      string MapType2 { get; set; }
      string MapType3 { get; set; }
      string MapType4 { get; set; }
      string MapType5 { get; set; }
      string MapType6 { get; set; }
      string Notes { get; set; }
      void Delete();

      void Delete(bool AddRevision);

      Guid RowID();
      void Save();
   }
}
