/*
 * Records a map entry for one field and crop planting, tied to a farm contact, with three file
 * slots. Each slot is held both as an ID and as an IFileReference and has its own caption. The
 * entry also carries notes, a Complete flag and a creation time as a long.
 */
using System;

namespace CropRecordsPCL.Models
{
	// Implemented in 1.4.15+
	public interface ISwatMap
	{
		bool Complete { get; set; }
		ICropPlanting ICropPlanting { get; set; }
		Guid CropPlantingID { get; set; }
		long DateCreatedTicks { get; set; }
		IFarmContact IFarmContact { get; }
		Guid FarmContactID { get; set; }
		IField IField { get; set; }
		Guid FieldID { get; set; }
		Guid FileReferenceID1 { get; set; }
		Guid FileReferenceID2 { get; set; }
		Guid FileReferenceID3 { get; set; }
		IFileReference IFileReference1 { get; set; }
		IFileReference IFileReference2 { get; set; }
		IFileReference IFileReference3 { get; set; }
		string MapCaption1 { get; set; }
		string MapCaption2 { get; set; }
		string MapCaption3 { get; set; }
		string Notes { get; set; }
		Guid SwatMapID { get; set; }
		void Delete();
		void Delete(bool AddRevision);
		Guid RowID();
		void Save();
	}

}
